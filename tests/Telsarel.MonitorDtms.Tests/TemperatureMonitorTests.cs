/*
 * Tests for the temperature monitor DTM against a ModbusRegisterDevice, reached through a
 * CbxModbusAdapter. Device() fills holding registers with a type code and parameters, using two
 * registers per float limit, and puts the measured temperature in an input register. The tests
 * check the catalogue entry, the defaults of a new data set, upload, download, and the observe
 * page. The download test also checks that the last request the device received is the reset.
 */
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using FieldDevices;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;
using Telsarel.Datatypes.Cbx;
using Telsarel.TemperatureMonitor.Dtm;
using Telsarel.TemperatureMonitor.Dtm.DataAccess;
using Xunit;

namespace Telsarel.MonitorDtms.Tests
{
    public class TemperatureMonitorTests
    {
        /// <summary>
        /// With no device, the host is offline and only the model and its defaults can be checked.
        /// </summary>
        private static MonitorDtmHost Host(ModbusRegisterDevice device = null) =>
            new MonitorDtmHost(device == null ? null : new CbxModbusAdapter(device), typeof(DeviceModel).Assembly);

        /// <summary>A temperature monitor at unit address 1: type code 91, Pt100 3-wire, window alarm 120/-20, 21.5 °C measured.</summary>
        private static ModbusRegisterDevice Device()
        {
            var device = new ModbusRegisterDevice(1);
            // Register map used by the tests. Upload turns 0x0101 into WiringMode "1", and 0x0103
            // and 0x0105 into the alarm limits 120 and -20.
            device.HoldingRegisters[0x0000] = 91;
            device.HoldingRegisters[0x0100] = 1;
            device.HoldingRegisters[0x0101] = 1;
            device.HoldingRegisters[0x0102] = 2;
            Registers.SetFloat(device.HoldingRegisters, 0x0103, 120f);
            Registers.SetFloat(device.HoldingRegisters, 0x0105, -20f);
            // The measured temperature, which the observe page returns as "21.5".
            Registers.SetFloat(device.InputRegisters, 0x0010, 21.5f);
            return device;
        }

        [Fact]
        public void CatalogueListsTheDeviceTypeOnTheCbxBus()
        {
            var configuration = DtmRuntime.LoadConfiguration(typeof(DeviceModel).Assembly);

            var type = (DeviceTypeConfiguration)DtmRuntime.GetDeviceTypes(configuration).Single();
            Assert.Equal("Temperature monitor RTD/TC", type.Identity.Name);
            // The catalogue entry identifies the device on the CBX protocol.
            Assert.Equal(CbxInfo.ProtocolId, type.DeviceIdentInfos.Single().Key.ProtocolId);
        }

        [Fact]
        public void CreatedAndInitialisedForANewDataSet()
        {
            var host = Host();

            Assert.IsType<TemperatureMonitorDataSet>(host.Model.CoreData);
            // A new data set starts with an upper alarm limit of 100, before any upload.
            Assert.Equal("100", host.Read("AlarmUpperLimit"));
        }

        [Fact]
        public void UploadReadsTheDeviceParameters()
        {
            var host = Host(Device());

            Assert.True(host.GoOnline());
            host.Upload();

            Assert.Equal("1", host.Read("WiringMode"));
            Assert.Equal("120", host.Read("AlarmUpperLimit"));
            Assert.Equal("-20", host.Read("AlarmLowerLimit"));
        }

        [Fact]
        public void DownloadWritesTheChangedValueAndThenResetsTheDevice()
        {
            var device = Device();
            var host = Host(device);
            Assert.True(host.GoOnline());
            // Uploading first loads the device's values, so only WiringMode differs when the
            // download runs.
            host.Upload();

            host.Write("WiringMode", "2");
            host.Download();

            // Received records the bytes of each request. This one is function 0x06 followed by
            // register and value, most significant byte first.
            Assert.Equal(2, device.HoldingRegisters[0x0101]);
            // The reset (write register 0x0201 = 0xAA) comes last, to the device's own address.
            Assert.Equal(new byte[] { 0x06, 0x02, 0x01, 0x00, 0xAA }, device.Received.Last());
        }

        [Fact]
        public void ObservePageReadsTheMeasuredTemperature()
        {
            var host = Host(Device());
            Assert.True(host.GoOnline());

            var values = (CoreParameterDataIdValue)host.Request(Constant.ObservePageFunctionId, Topics.ReadOnlineDataTopic, MonitorDtmHost.Ids("InputValue"));

            // The 21.5f in the input register comes back as the string "21.5".
            Assert.Equal("21.5", values.ParameterDetails["InputValue"]);
        }
    }
}
