using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Modbus;
using Telsarel.ModbusCouplerGtw.Dtm.Configuration;
using Xunit;

namespace Telsarel.GatewayDtms.Tests
{
    public class ModbusCouplerGtwTests
    {
        [Fact]
        public void CatalogueTellsTheTwoCouplerVariantsApartByTypeCodeAndModel()
        {
            var configuration = new DtmConfiguration();
            configuration.Initialize(null, null, null);

            var idents = configuration.GetDeviceTypes(null).Cast<DeviceTypeConfiguration>()
                .ToDictionary(t => t.Identity.Name, t => (ModbusDeviceIdentInfo)t.DeviceIdentInfos.Single().Value.ProtocolIdentInfo);
            Assert.Equal("1334930000", idents["UR20-FBC-MOD-TCP"].DeviceTypeCode.Value);
            Assert.Equal("2476450000", idents["UR20-FBC-MOD-TCP-V2"].DeviceTypeCode.Value);
            Assert.Equal("UR20-FBC-MOD-TCP-V2", idents["UR20-FBC-MOD-TCP-V2"].ModelName.Value);
        }
    }
}
