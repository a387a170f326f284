/*
 * Tests for the ACT20M-FRQ-AO DTM, run against an in-memory device whose memory is laid out by the
 * DTM's own nested communication structures. Device() writes each value at a block base plus a
 * field offset, which is found by reflection and Marshal.OffsetOf. Host() wraps that device in a
 * MonitorDtmHost through a CbxModbusAdapter, or builds a host with no device for the offline
 * catalogue and creation checks. The online tests follow the same order: go online, upload,
 * download or send a page request, then read the raw bytes back from the device.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using FieldDevices;
using Telsarel.Act20mFrqAo.Dtm;
using Telsarel.Act20mFrqAoDtm.Dtm.DataAccess;
using Telsarel.Core.DataAccess;
using Telsarel.Core.Shared;
using Xunit;

namespace Telsarel.MonitorDtms.Tests
{
    public class Act20mFrqAoTests
    {
        /// <summary>
        /// Base addresses of the device blocks. The configuration and factory blocks share the
        /// ConfigurationData layout, so one field offset serves both, and Pulses can read either
        /// block.
        /// </summary>
        private const uint ConfigurationBlock = 0x60000000, FactoryBlock = 0x00F80000, ProcessBlock = 0x20010000, SimulationBlock = 0x20016000;

        /// <summary>
        /// Both assemblies are handed to the runtime, so it finds the device model and this DTM's
        /// DtmConfiguration.
        /// </summary>
        private static readonly Assembly[] Assemblies = { typeof(DeviceModel).Assembly, typeof(Telsarel.Act20mFrqAo.Dtm.Configuration.DtmConfiguration).Assembly };

        /// <summary>
        /// A null device gives a null adapter, so the host has no communication; it is only good
        /// for offline checks.
        /// </summary>
        private static MonitorDtmHost Host(MemoryDevice device = null) =>
            new MonitorDtmHost(device == null ? null : new CbxModbusAdapter(device.Answer), Assemblies);

        /// <summary>Offset of a field in one of the DTM's device blocks.</summary>
        private static uint Offset(string block, string field) =>
            (uint)Marshal.OffsetOf(typeof(Act20mFrqAoCommunication).GetNestedType(block, BindingFlags.NonPublic), field);

        /// <summary>
        /// The BitConverter.GetBytes overload is chosen from the runtime type of value, so
        /// (ushort)4242 writes 2 bytes and 1500f writes 4, in machine byte order. The cast on each
        /// argument therefore sets the field width.
        /// </summary>
        private static void Set(MemoryDevice device, uint block, string structure, string field, object value) =>
            device.Write(block + Offset(structure, field), (byte[])typeof(BitConverter).GetMethod("GetBytes", new[] { value.GetType() }).Invoke(null, new[] { value }));

        /// <summary>A device with type code 4242, input in rpm, 60 pulses per revolution, factory setting 30 pulses, 1500 rpm measured.</summary>
        private static MemoryDevice Device()
        {
            var device = new MemoryDevice(1);
            Set(device, ConfigurationBlock, "ConfigurationData", "di_device_number", (ushort)4242);
            // BitConverter has no GetBytes(byte) overload, so the one-byte input unit is written
            // as a raw array rather than through Set.
            device.Write(ConfigurationBlock + Offset("ConfigurationData", "di_input_unit"), new byte[] { 1 });
            Set(device, ConfigurationBlock, "ConfigurationData", "di_pulses_perRevolution", (ushort)60);
            // The factory block holds 30 pulses against 60 in the configuration block, so the
            // restore test can tell whether the copy happened.
            Set(device, FactoryBlock, "ConfigurationData", "di_device_number", (ushort)4242);
            Set(device, FactoryBlock, "ConfigurationData", "di_pulses_perRevolution", (ushort)30);
            Set(device, ProcessBlock, "ProcessValueData", "di_inputValue", 1500f);
            return device;
        }

        /// <summary>
        /// Reads the 2-byte pulse field in machine byte order, the same order Set wrote it in.
        /// </summary>
        private static ushort Pulses(MemoryDevice device, uint block) =>
            BitConverter.ToUInt16(device.Read(block + Offset("ConfigurationData", "di_pulses_perRevolution"), 2), 0);

        [Fact]
        public void CatalogueListsTheDeviceType()
        {
            var configuration = DtmRuntime.LoadConfiguration(Assemblies);

            // Single() throws unless the catalogue has exactly one device type.
            var type = (DeviceTypeConfiguration)DtmRuntime.GetDeviceTypes(configuration).Single();
            Assert.IsType<Telsarel.Act20mFrqAo.Dtm.Configuration.DtmConfiguration>(configuration);
            Assert.Equal("ACT20M-FRQ-AO", type.Identity.Name);
        }

        [Fact]
        public void CreatedAndInitialisedWithTheRestoreAndSimulationHandlers()
        {
            var host = Host();

            Assert.IsType<Act20mFreqAoData>(host.Model.CoreData);
            Assert.Contains(Constant.ResetFactoryFunctionId, host.Model.FunctionMessageHandlers.Keys);
            Assert.Contains(Constant.SimulationPageFunctionId, host.Model.FunctionMessageHandlers.Keys);
        }

        [Fact]
        public void InputFilterIsOfferedInSecondsOnceTheLowEndExceedsTheFilterPeriod()
        {
            var data = new Act20mFreqAoData();
            // With unit 2 and a high end of 10, the filter stays hidden while the low end is
            // unset; setting the low end to 1 makes it visible.
            data.CoreDataProperties["InputUnit"].Value = "2";
            data.CoreDataProperties["InputRangeHi"].Value = "10";
            Assert.False(data.CoreDataProperties["EnableInputFilter"].DataItem.Visible);

            data.CoreDataProperties["InputRangeLo"].Value = "1";

            Assert.True(data.CoreDataProperties["EnableInputFilter"].DataItem.Visible);
        }

        [Fact]
        public void UploadReadsTheConfigurationBlock()
        {
            var host = Host(Device());

            // Going online must succeed before Upload can read the configuration block; values
            // come back as strings.
            Assert.True(host.GoOnline());
            host.Upload();

            Assert.Equal("60", host.Read("PulsesPerRevolution"));
            Assert.Equal("1", host.Read("InputUnit"));
        }

        [Fact]
        public void DownloadWritesTheChangedValueIntoTheConfigurationBlock()
        {
            var device = Device();
            var host = Host(device);
            Assert.True(host.GoOnline());
            // The upload comes first, so the download starts from the device's values. Only the
            // pulse count changes, and the input unit byte must still read 1 afterwards.
            host.Upload();

            host.Write("PulsesPerRevolution", "120");
            host.Download();

            Assert.Equal(120, Pulses(device, ConfigurationBlock));
            Assert.Equal(1, device.Read(ConfigurationBlock + Offset("ConfigurationData", "di_input_unit"), 1)[0]);
        }

        [Fact]
        public void SimulationWritesAndReadsBackTheSimulatedValues()
        {
            var device = Device();
            var host = Host(device);
            Assert.True(host.GoOnline());

            // One write request carries several simulation ids, each with a string value.
            host.Request(Constant.SimulationPageFunctionId, Topics.WriteOnlineDataTopic, new CoreParameterDataIdValue(new System.Collections.Generic.Dictionary<string, string>
                { { "SimulationConfiguration", "1" }, { "SimulationInputValue", "750" }, { "SimulationTimeOut", "60" } }));

            Assert.Equal(750f, BitConverter.ToSingle(device.Read(SimulationBlock + Offset("SimulationData", "di_simulation_inputValue"), 4), 0));
            // The first byte of the simulation block is expected to hold 1, the value sent as
            // SimulationConfiguration.
            Assert.Equal(1, device.Read(SimulationBlock, 1)[0]);
            var read = (CoreParameterDataIdValue)host.Request(Constant.SimulationPageFunctionId, Topics.ReadOnlineDataTopic, MonitorDtmHost.Ids("SimulationInputValue"));
            Assert.Equal("750", read.ParameterDetails["SimulationInputValue"]);
        }

        [Fact]
        public void FactoryRestoreCopiesTheFactoryBlockIntoTheConfiguration()
        {
            var device = Device();
            var host = Host(device);
            Assert.True(host.GoOnline());

            // The restore request carries no payload; afterwards the configuration pulses read 30,
            // the value from the factory block.
            host.Request(Constant.ResetFactoryFunctionId, Act20mFrqAoDtmConstant.RestoreFactoryDataTopic, null);

            Assert.Equal(30, Pulses(device, ConfigurationBlock));
        }

        [Fact]
        public void ObservePageReadsTheMeasuredValue()
        {
            var host = Host(Device());
            Assert.True(host.GoOnline());

            // The observe page reads the 1500f process value and formats it as "1500".
            var values = (CoreParameterDataIdValue)host.Request(Constant.ObservePageFunctionId, Topics.ReadOnlineDataTopic, MonitorDtmHost.Ids("InputValue"));

            Assert.Equal("1500", values.ParameterDetails["InputValue"]);
        }
    }
}
