using System;
using System.Linq;
using System.Reflection;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Telsarel.Datatypes.Cbx.Dtm;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    public class CatalogueTests
    {
        // As the frame's catalogue does: the assembly's [DtmConfiguration] class, created and initialised.
        private static IDtmConfiguration LoadCatalogueEntry(Assembly assembly)
        {
            var type = assembly.GetTypes().Single(t => t.GetCustomAttribute<DtmConfigurationAttribute>() != null);
            var configuration = (IDtmConfiguration)Activator.CreateInstance(type);
            configuration.Initialize("dtms", null, null);
            return configuration;
        }

        [Theory]
        [InlineData(typeof(Telsarel.Dtm.Act20pPriveLor.Configuration.DtmConfiguration), "ACT20P-UI-AO-DO-LP", "1.12")]
        [InlineData(typeof(Telsarel.Dtm.TorteVo.Configuration.DtmConfiguration), "ACT20P-UI-2RCO", "7.3")]
        public void CatalogueEntryOffersOneCbxDeviceType(Type configurationType, string deviceTypeName, string matchingSoftwareRevision)
        {
            var configuration = LoadCatalogueEntry(configurationType.Assembly);

            var deviceType = (DeviceTypeConfiguration)configuration.GetDeviceTypes(null).Single();
            Assert.Equal(deviceTypeName, deviceType.Identity.Name);
            Assert.Same(deviceType, configuration.GetDeviceType(deviceType.Identity.Id));
            Assert.Null(configuration.GetDeviceType(Guid.Empty));
            Assert.Equal(new Guid("CF811533-185F-4235-A1AE-9ED5B6F9E8FF"), deviceType.BusCategories.Single().ProtocolId);

            var ident = (DeviceIdentInfo<CbxDeviceIdentInfo>)deviceType.DeviceIdentInfos.Single().Value;
            Assert.Equal(deviceTypeName, ident.ProtocolSpecificDeviceIdentInfo.DeviceTypeId.Value);
            var pattern = ident.ProtocolSpecificDeviceIdentInfo.SoftwareRevision.RegularExpressions.Single().Pattern;
            Assert.Matches(pattern, matchingSoftwareRevision);
        }

        [Fact]
        public void PriveLorMatchesOnlySoftwareRevisionsZeroAndOne()
        {
            var deviceType = LoadCatalogueEntry(typeof(Telsarel.Dtm.Act20pPriveLor.Configuration.DtmConfiguration).Assembly).GetDeviceTypes(null).Single();
            var ident = (DeviceIdentInfo<CbxDeviceIdentInfo>)deviceType.DeviceIdentInfos.Single().Value;

            Assert.DoesNotMatch(ident.ProtocolSpecificDeviceIdentInfo.SoftwareRevision.RegularExpressions.Single().Pattern, "2.0");
            Assert.DoesNotMatch(ident.ProtocolSpecificDeviceIdentInfo.HardwareRevision.RegularExpressions.Single().Pattern, "AB");
        }
    }
}
