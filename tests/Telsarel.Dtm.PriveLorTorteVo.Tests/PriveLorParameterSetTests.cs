using System.Linq;
using SydaRio.DtmManager.Parameter.Types.Core;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Xunit;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    [Collection("PriveLor")] // one DTM at a time: the DTM keeps its scaling in static fields
    public class PriveLorParameterSetTests
    {
        [Fact]
        public void UserDefinedTransferFunctionShowsItsTableAndChecksIt()
        {
            var host = new PriveLorHost(PriveLorHost.NewDevice());
            var workingCopy = host.Model.OfflineDataset.CreateWorkingCopy();
            var access = workingCopy.ParameterAccess;
            Assert.False(access.GetParameterProperty<bool>("UserDefinedTransferFunctionInputArray", ParameterProperty.Visible));

            access.SetParameterValue("TransferFunction", 0); // user defined

            Assert.True(access.GetParameterProperty<bool>("UserDefinedTransferFunctionInputArray", ParameterProperty.Visible));
            // The default table (all "not set") lacks the input values 0 and 100 a user table must hold.
            Assert.False(access.GetParameterProperty<bool>("UserDefinedTransferFunctionInputArray", ParameterProperty.Valid));

            var table = Enumerable.Repeat(61166f, 101).ToArray();
            table[0] = 0f;
            table[1] = 100f;
            access.SetParameterValue("UserDefinedTransferFunctionInputArray", table);
            Assert.True(access.GetParameterProperty<bool>("UserDefinedTransferFunctionInputArray", ParameterProperty.Valid));
        }

        [Fact]
        public void FahrenheitInputRangeNeedsOnlyTheConvertedMinimumSpan()
        {
            var host = new PriveLorHost(PriveLorHost.NewDevice());
            var access = host.Model.OfflineDataset.CreateWorkingCopy().ParameterAccess;
            access.SetParameterValue("SensorType", 0);         // thermocouple K, minimum span 80 degC
            access.SetParameterValue("CJCTemperatureUnit", 1); // Fahrenheit: the minimum span is 144 degF
            access.SetParameterValue("InputLow", 32f);
            access.SetParameterValue("InputHigh", 182f);

            Assert.True(access.GetParameterProperty<bool>("InputLow", ParameterProperty.Valid));
        }
    }
}
