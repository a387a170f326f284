/*
 * Tests the gateway DTM's In-Rail-Bus child channel. The first test runs SDO transfers through a
 * GwtHost whose simulated Modbus TCP slave holds CANopen node objects, then checks that the values
 * reached node 2 and that each tunnelled request used MEI type 0x0D. The second test builds a
 * project topology in which a gateway DTM has two CM module DTMs that both use node ID 2, then
 * asks the gateway's sub-topology to give each of them its own address.
 */
using System;
using System.Linq;
using System.Text;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Network;
using Fdt;
using Fdt.Frame;
using FieldDevices;
using Telsarel.CANopen.DataTypes;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Telsarel.Dtm.Act20cGwt1.Shared.Definitions;
using Xunit;
using static Fdt.UserInfo;

namespace Telsarel.Dtm.Act20c.Tests
{
    public class GwtInRailBusTests
    {
        [Fact]
        public void InRailBusChannelTunnelsSdoToTheModuleNodeAsMei0x0D()
        {
            using (var host = new GwtHost())
            {
                // Node objects are keyed by index shifted left 8 bits ORed with the subindex, so
                // 0x1008 << 8 is index 0x1008 subindex 0, the CANopen device name object.
                host.Device.CanOpen = new CanOpenNodes();
                host.Device.CanOpen.Node(2)[0x1008 << 8] = Encoding.ASCII.GetBytes("ACT20C-CMT-10-AO-RC");
                // Connects the gateway through its parent Modbus TCP communication DTM; the child
                // channel is used only after this call.
                host.GoOnline();
                var channel = host.Model.ChildCommunicationChannel.Communication;

                // The returned CommunicationReference links the request batch below to this
                // connection to node 2.
                var connect = channel.EndConnect(channel.BeginConnect("In-Rail-Bus",
                    new CanOpenConnectRequest(Guid.NewGuid(), new CanOpenDeviceAddress(2)), null, null, null, null));
                // The upload asks for 19 bytes, the length of "ACT20C-CMT-10-AO-RC"; the download
                // writes the two bytes 0 and 7 to index 0x2000 subindex 1.
                var requests = new FdtList<TransactionRequest>
                {
                    new CanOpenSdoUploadRequest(0x1008, 0, 19) { Id = "name" },
                    new CanOpenSdoDownloadRequest(0x2000, 1, new byte[] { 0, 7 }, 0, 2) { Id = "setting" }
                };
                var responses = channel.EndCommunicationRequest(channel.BeginCommunicationRequest("In-Rail-Bus", requests, connect.CommunicationReference, null, null, null));

                Assert.Equal("ACT20C-CMT-10-AO-RC", Encoding.ASCII.GetString(((CanOpenSdoUploadResponse)responses[0]).SdoData));
                // The key 0x2000 << 8 | 1 is index 0x2000 subindex 1, the target of the download
                // request above.
                Assert.Equal(new byte[] { 0, 7 }, host.Device.CanOpen.Node(2)[0x2000 << 8 | 1]);
                // In each received PDU, byte 0 is the Modbus function code and byte 1 is the MEI
                // type. Function 43 with MEI 0x0E is Read Device Identification, so it is
                // excluded; every other encapsulated request must be 0x0D, the CANopen general
                // reference.
                Assert.All(host.Device.Received.Where(pdu => pdu[0] == 43 && pdu[1] != 0x0E), pdu => Assert.Equal(0x0D, pdu[1]));
            }
        }

        [Fact]
        public void ModulesAddressedTogetherGetDistinctNodeIds()
        {
            // Two CM modules placed on the In-Rail-Bus, both still at the same node ID.
            var topology = new ProjectTopology();
            // The gateway gets a frame application over the shared topology, so its sub-topology
            // can reach the module DTMs by their system tags.
            var gateway = new DtmRuntime(null, "CBX_CH1", UserLevel.Administrator, new FrameApplication(topology),
                typeof(Telsarel.Dtm.Act20cGwt1.Configuration.DtmConfiguration).Assembly, typeof(Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModel).Assembly);
            var subTopology = gateway.DeviceModel.ChildCommunicationChannel.SubTopology;
            var modules = Enumerable.Range(0, 2).Select(i => new DtmRuntime(null, DefinedConstants.InRailBusChannelId, UserLevel.Administrator, null,
                typeof(Telsarel.Dtm.Act20cCM.Configuration.DtmConfiguration).Assembly, typeof(Telsarel.Dtm.Act20cCM.BusinessLogic.DeviceModel).Assembly)).ToList();
            foreach (var module in modules)
            {
                var tag = module.RuntimeInformation.DtmSystemTag;
                // Both modules get CANopen node 2, so their addresses clash before the assignment
                // below.
                module.DeviceModel.NetworkData.SetAddressInfo(new AddressInfo(CanOpenInfo.ProtocolGuid)
                {
                    DeviceAddresses = new FdtList<DeviceAddress>(new DeviceAddress<CanOpenDeviceAddress>(0, new CanOpenDeviceAddress(2)))
                });
                // Places each module under the gateway's In-Rail-Bus channel in the topology, then
                // tells the sub-topology that a child was added.
                topology.Add(tag, module.DeviceModel, "CM", new ChannelReference(gateway.RuntimeInformation.DtmSystemTag, DefinedConstants.InRailBusChannelId));
                subTopology.EndChildAdded(subTopology.BeginChildAdded(DefinedConstants.InRailBusChannelId,
                    new TypeInfo(module.RuntimeInformation.ActiveDeviceType, new BusCategory[0]), tag, Guid.Empty, null, null));
            }

            // Each entry passes a null address, so the channel assigns one under the "next unique
            // address" method.
            var result = subTopology.EndSetChildrenAddresses(subTopology.BeginSetChildrenAddresses(DefinedConstants.InRailBusChannelId,
                new FdtList<DeviceAddressInfo>(modules.Select(m => new DeviceAddressInfo(m.RuntimeInformation.DtmSystemTag, CanOpenInfo.ProtocolGuid, null))),
                SetDeviceAddressMethod.AllPartnersAssignNextUniqueAddress, null, null, null));

            Assert.All(result, r => Assert.Equal(DeviceAddressSettingResult.Successful, r.SettingResultInformation));
            // The result follows list order: the first module moves to node 3 and the second keeps
            // node 2.
            Assert.Equal(new byte[] { 3, 2 }, modules.Select(m =>
                ((DeviceAddress<CanOpenDeviceAddress>)m.DeviceModel.NetworkData.GetAddressInfo(CanOpenInfo.ProtocolGuid).DeviceAddresses[0]).ProtocolSpecificDeviceAddress.Address));
        }
    }
}
