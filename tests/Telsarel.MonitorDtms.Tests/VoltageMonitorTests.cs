/*
 * Tests for the voltage monitor DTM against a ModbusRegisterDevice, reached through a
 * CbxModbusAdapter. Device() sets a type code, the input range, and two float limits of two
 * registers each in the holding registers, plus two float input values. The tests cover the
 * catalogue entry on the CBX bus, defaults, upload, download followed by a reset, the cross-check
 * between the limits, and reading the measured voltage.
 */
using System;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using FieldDevices;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;
using Telsarel.Datatypes.Cbx;
using VoltageMonitor.Dtm;
using VoltageMonitor.Dtm.DataAccess;
using Xunit;

namespace Telsarel.MonitorDtms.Tests
{
    public class VoltageMonitorTests
    {
        private static MonitorDtmHost Host(ModbusRegisterDevice device = null) =>
            new MonitorDtmHost(device == null ? null : new CbxModbusAdapter(device), typeof(DeviceModel).Assembly);

        /// <summary>A voltage monitor at unit address 1: type code 40, range 4, limits 300/-300, 4-20 mA, 230 V measured.</summary>
        private static ModbusRegisterDevice Device()
        {
            var device = new ModbusRegisterDevice(1);
            // Upload turns 0x0100 into InputRange "4", and the floats at 0x0101 and 0x0103 into
            // UpperLimit 300 and LowerLimit -300.
            device.HoldingRegisters[0x0000] = 40;
            device.HoldingRegisters[0x0100] = 4;
            Registers.SetFloat(device.HoldingRegisters, 0x0101, 300f);
            Registers.SetFloat(device.HoldingRegisters, 0x0103, -300f);
            device.HoldingRegisters[0x0105] = 0;
            Registers.SetFloat(device.InputRegisters, 0x0001, 1.2f);
            Registers.SetFloat(device.InputRegisters, 0x0010, 230f);
            return device;
        }

        [Fact]
        public void CatalogueListsTheDeviceTypeOnTheCbxBus()
        {
            var configuration = DtmRuntime.LoadConfiguration(typeof(DeviceModel).Assembly);

            var type = (DeviceTypeConfiguration)DtmRuntime.GetDeviceTypes(configuration).Single();
            Assert.IsType<DtmConfiguration>(configuration);
            Assert.Equal("Voltage monitor AC/DC", type.Identity.Name);
            // Both the bus category and the device ident info carry the CBX protocol id.
            Assert.Equal(CbxInfo.ProtocolId, type.BusCategories.Single().ProtocolId);
            Assert.Equal(CbxInfo.ProtocolId, type.DeviceIdentInfos.Single().Key.ProtocolId);
        }

        [Fact]
        public void CreatedAndInitialisedForANewDataSet()
        {
            var host = Host();

            Assert.IsType<VoltageMonitorDataSet>(host.Model.CoreData);
            // A new data set defaults UpperLimit to 660, and the observe page handler is
            // registered.
            Assert.Equal("660", host.Read("UpperLimit"));
            Assert.Contains(Constant.ObservePageFunctionId, host.Model.FunctionMessageHandlers.Keys);
        }

        [Fact]
        public void UploadReadsTheDeviceParameters()
        {
            var host = Host(Device());

            Assert.True(host.GoOnline());
            host.Upload();

            Assert.Equal("4", host.Read("InputRange"));
            Assert.Equal("300", host.Read("UpperLimit"));
            Assert.Equal("-300", host.Read("LowerLimit"));
        }

        [Fact]
        public void DownloadWritesTheChangedLimitAndThenResetsTheDevice()
        {
            var device = Device();
            var host = Host(device);
            Assert.True(host.GoOnline());
            host.Upload();

            host.Write("UpperLimit", "250");
            host.Download();

            // The upper limit is written back as a float over registers 0x0101 and 0x0102.
            Assert.Equal(250f, Registers.GetFloat(device.HoldingRegisters, 0x0101));
            // The reset (write register 0x0200 = 3) comes last, to the device's own address.
            Assert.Equal(new byte[] { 0x06, 0x02, 0x00, 0x00, 0x03 }, device.Received.Last());
        }

        [Fact]
        public void LimitCrossCheckRefusesAnUpperLimitBelowTheLowerLimit()
        {
            var data = new VoltageMonitorData();
            // The lower limit is set first, so the check run on the upper limit compares against
            // 100.
            data.CoreDataProperties["LowerLimit"].Value = "100";
            data.CoreDataProperties["UpperLimit"].Value = "50";

            Assert.Equal("The value „Upper limit“ must be greater than or equal to the value „Lower limit“.", data.CoreDataProperties["UpperLimit"].Error);
            Assert.True(data.HasErrors);

            // 100.5 is no longer below 100, but the gap of 0.5 V is under the 1 V minimum
            // difference, so a second error message replaces the first.
            data.CoreDataProperties["UpperLimit"].Value = "100.5";
            Assert.Equal("The value „Upper limit“ must not be smaller than 1 V as a limit difference to „Lower limit“.", data.CoreDataProperties["UpperLimit"].Error);
        }

        [Fact]
        public void ObservePageReadsTheMeasuredVoltage()
        {
            var host = Host(Device());
            Assert.True(host.GoOnline());

            var values = (CoreParameterDataIdValue)host.Request(Constant.ObservePageFunctionId, Topics.ReadOnlineDataTopic, MonitorDtmHost.Ids("InputVoltage"));

            // The measured 230 V is returned as the string "230".
            Assert.Equal("230", values.ParameterDetails["InputVoltage"]);
        }
    }
}
