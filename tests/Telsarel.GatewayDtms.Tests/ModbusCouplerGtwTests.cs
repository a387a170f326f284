using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Modbus;
using Fdt;
using Fdt.Modbus;
using FieldDevices;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Communication;
using Telsarel.Datatypes.URSystemBus.Network;
using Telsarel.ModbusCouplerGtw.Dtm.Configuration;
using Xunit;
using Coupler = Telsarel.ModbusCouplerGtw.Dtm.DeviceModel;
using ModbusComModel = Telsarel.ModbusCom.Dtm.DeviceModel;
using Module = Telsarel.HartMasterGtwDtm.Dtm.DeviceModel;

namespace Telsarel.GatewayDtms.Tests
{
    /// <summary>The slave stand-in listens on port 502, as the ModbusCom scan does: the two do not run at once.</summary>
    [Collection("Modbus TCP port 502")]
    public class ModbusCouplerGtwTests
    {
        [Fact]
        public void CatalogueTellsTheTwoCouplerVariantsApartByTypeCodeAndModel()
        {
            var configuration = new DtmConfiguration();
            // GetDeviceTypes is only called after Initialize has run, in the same order DtmHost
            // uses.
            configuration.Initialize(null, null, null);

            // ToDictionary throws if two types share a name, and Single throws unless each type
            // carries exactly one ident info, so both are checked here as well.
            var idents = configuration.GetDeviceTypes(null).Cast<DeviceTypeConfiguration>()
                .ToDictionary(t => t.Identity.Name, t => (ModbusDeviceIdentInfo)t.DeviceIdentInfos.Single().Value.ProtocolIdentInfo);
            Assert.Equal("1334930000", idents["UR20-FBC-MOD-TCP"].DeviceTypeCode.Value);
            Assert.Equal("2476450000", idents["UR20-FBC-MOD-TCP-V2"].DeviceTypeCode.Value);
            Assert.Equal("UR20-FBC-MOD-TCP-V2", idents["UR20-FBC-MOD-TCP-V2"].ModelName.Value);
        }

        [Fact]
        public void ModuleRequestBecomesCouplerRegisterReadsOverTheParentsModbusTcp()
        {
            var device = new ModbusRegisterDevice(0);
            // Text fills one register per two characters, so the ten-character code takes
            // registers 0x1040 to 0x1044.
            Text(device.InputRegisters, 0x1040, "1334930000");        // product code, checked as the device type
            Text(device.InputRegisters, 0x1018, "2.12");              // firmware version
            device.HoldingRegisters[0x1058] = 1;                    // data format: word (low byte first)
            // At two bytes per register, offset 4 into the block covers bytes 8 and 9; the module
            // connected at address 2 later reads this value.
            device.HoldingRegisters[49152 + 256 + 4] = 0x0300;      // slot 2's parameter block, byte 8: channel 0 data format 3
            using (new ModbusTcpSlave(device, 502))
            {
                var topology = new ProjectTopology();
                var modbusCom = new DtmHost<ModbusComModel>(new Telsarel.ModbusCom.Dtm.Configuration.DtmConfiguration());
                var coupler = new DtmHost<Coupler>(new DtmConfiguration(), frame: new FrameApplication(topology));
                var module = new DtmHost<Module>(new Telsarel.HartMasterGtw.Dtm.Configuration.DtmConfiguration());
                // The coupler's frame application holds this topology, so the module has to be
                // registered under its system tag before the connect names that tag.
                topology.Add(module.RuntimeInformation.DtmSystemTag, module.Model, "module");
                // A communication DTM sits on the frame's own channel, which it never calls.
                modbusCom.Component.ParentCommunicationChannel = new ParentCommunicationChannel(new RuntimeParentCommunication(modbusCom.RuntimeInformation, null, null));
                ((Cynorix.Dtm.CommonComponent.Contract.ICommunicationController)modbusCom.Model.CoreDeviceCommunication).StartCommunication(ConnectMode.Normal);
                // The coupler's parent channel is the ModbusCom child channel, so ModbusCom must
                // be connected before the coupler starts; the assert fails the test if the signal
                // does not come within the 20000 timeout.
                Assert.True(modbusCom.Model.CoreDeviceCommunication.WaitForConnectSignal(20000));
                coupler.Component.ParentCommunicationChannel = new ParentCommunicationChannel(
                    new RuntimeParentCommunication(coupler.RuntimeInformation, modbusCom.Model.CoreChildCommunication, "Modbus TCP Ch"));
                // The protocol is set before StartCommunication so the coupler talks to its parent
                // as a Modbus TCP slave.
                coupler.Model.NetworkData.ActiveProtocols = new FdtList<BusCategory>(new BusCategory(ModbusTCPInfo.ProtocolId, ModbusTCPInfo.ProtocolName, BusCategory.CategoryType.Slave));
                ((Cynorix.Dtm.CommonComponent.Contract.ICommunicationController)coupler.Model.CoreDeviceCommunication).StartCommunication(ConnectMode.Normal);
                Assert.True(coupler.Model.CoreDeviceCommunication.WaitForConnectSignal(20000));

                var channel = coupler.Model.CoreChildCommunication;
                var channelId = coupler.Channels.Channels.Single().ChannelId;
                var tag = module.RuntimeInformation.DtmSystemTag;
                // Address 2 matches the slot whose parameter block was filled above.
                channel.EndConnect(channel.BeginConnect(channelId, new SytemBusConnectRequest(tag, new SystemBusDeviceAddress(2)), null, null, null, null));
                // The parameter ids are grouped by the second item of their tuple, so
                // Ch0DataFormat ends up in a single ModuleParameter group.
                var request = new SystemBusCyclicModuleDataReadRequest
                {
                    RequestParameterIdGroupValue = new[] { new KeyValuePair<string, (string, string)>("Ch0DataFormat", (null, "ModuleParameter")) }.GroupBy(p => p.Value.Item2, (key, group) => new SystemBusParameterIdGroup(key, group)).ToList()
                };
                var response = (SystemBusCyclicModuleDataReadResponse)channel.EndCommunicationRequest(
                    channel.BeginCommunicationRequest(channelId, new FdtList<Cynorix.Communication.TransactionRequest>(request), tag, null, null, null)).Single();

                // The expected 3 is the byte written into the slot's parameter block, read back
                // through ModbusCom, the coupler and the channel.
                Assert.Equal("3", response.parameterIdValues["Ch0DataFormat"]);
            }
        }

        /// <summary>ASCII text two characters a register, the first in the high byte.</summary>
        private static void Text(Dictionary<ushort, ushort> registers, ushort start, string text)
        {
            // If the text has an odd length, the last register gets a zero low byte; for example
            // "2.12" fills 0x1018 with '2' and '.' and 0x1019 with '1' and '2'.
            for (var i = 0; i < text.Length; i += 2)
                registers[(ushort)(start + i / 2)] = (ushort)(text[i] << 8 | (i + 1 < text.Length ? text[i + 1] : 0));
        }
    }
}
