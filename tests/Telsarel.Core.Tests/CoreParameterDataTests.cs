/*
 * Checks TestData's bindings. Setting a value string through CoreDataProperties updates the typed
 * property and HasChanges, and the Mode dependency moves Setpoint's maximum and flags an error.
 * AcceptChanges clears the change flag and takes the current value as the new default.
 */
using Xunit;

namespace Telsarel.Core.Tests
{
    public class CoreParameterDataTests
    {
        [Fact]
        public void ValuesBindValidateFollowDependenciesAndAreAccepted()
        {
            var data = new TestData();
            Assert.Equal((ushort)4, data.Setpoint);

            data.CoreDataProperties["Setpoint"].Value = "12";
            Assert.Equal((ushort)12, data.Setpoint);
            Assert.True(data.HasChanges);

            // Mode "Voltage" lowers the setpoint's maximum to 10, so the 12 set before is now out of range.
            data.CoreDataProperties["Mode"].Value = "1";
            Assert.Equal("10", data.CoreDataProperties["Setpoint"].DataItem.Max);
            Assert.True(data.CoreDataProperties["Setpoint"].HasError);

            data.CoreDataProperties["Setpoint"].Value = "8";
            data.AcceptChanges();
            Assert.False(data.HasChanges);
            Assert.Equal("8", data.CoreDataProperties["Setpoint"].DataItem.DefaultValue);
        }
    }
}
