/*
 * Tests how the gateway's core finds modules on its system bus and gives them slot addresses. The
 * first test checks that a scan is refused until the gateway has a parent channel. It then scans
 * through a CBX Modbus adapter and moves a duplicate module to a free slot. The second test
 * addresses two colliding modules in one call. It checks the slots they get and the child list
 * kept in the gateway's instance data. In both tests each module is added to the project topology
 * before its BeginChildAdded, under the gateway's "Channel 0".
 */
using System;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Network;
using Fdt;
using Fdt.Exceptions;
using Fdt.Frame;
using FieldDevices;
using Telsarel.Core.Implementations;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Dtm;
using Telsarel.Datatypes.URSystemBus.Network;
using Xunit;

namespace Telsarel.Core.Tests
{
    public class TopologyTests
    {
        [Fact]
        public void GatewayScansItsBusAndGivesAddedModulesFreeSlots()
        {
            var systemBus = new BusCategory(SystemBusInfo.ProtocolId, SystemBusInfo.ProtocolName, BusCategory.CategoryType.Slave);
            // Both tests build a module type on the system bus as a slave, so the sub-topology
            // accepts it as a child of "Channel 0".
            var moduleType = new DeviceTypeConfiguration(DeviceTypeCategory.Module,
                new IdentityInfo(Guid.NewGuid().ToString(), "UR20 module", "Telsarel", "1.0"), new DatasetFormatId(Guid.NewGuid()),
                systemBus, CommunicationCapability.Online, new DeviceClassification(DeviceClassification.ClassificationId.Measurement));
            var topology = new ProjectTopology();
            // The ProjectTopology is passed to the frame, so modules added to it are the ones the
            // gateway's sub-topology can look up by system tag.
            var gateway = new TestDtmHost(isGateway: true, frame: new FrameApplication(topology));
            var scanning = (TestScanning)gateway.Model.CoreChildScanning;
            // The scan result is set ahead of time: one module of type "UR20 module" at system-bus
            // address 1.
            scanning.Found.Add(new DeviceScanInfo<SystemBusDeviceScanInfo>(new SystemBusDeviceScanInfo { Address = new SystemBusDeviceAddress(1), DeviceTypeId = "UR20 module" }));

            // Without a parent channel the gateway cannot reach its bus.
            var refused = scanning.BeginScanRequest("Channel 0", new ScanRequest(), null, null, null);
            // The error comes from EndScanRequest, not BeginScanRequest, so the async call must be
            // ended before the refusal can be seen.
            Assert.Throws<FdtConnectRefusedException>(() => scanning.EndScanRequest(refused));

            gateway.Component.ParentCommunicationChannel = new Cynorix.Dtm.CommonComponent.Contract.Topology.ParentCommunicationChannel(
                new RuntimeParentCommunication(gateway.RuntimeInformation, new CbxModbusAdapter(new ModbusRegisterDevice(1) { HoldingRegisters = { [1] = 100 } }), "CBX"));
            // The gateway must be online before the second scan, or that scan would not reach the
            // bus.
            Assert.True(gateway.GoOnline());
            var found = scanning.EndScanRequest(scanning.BeginScanRequest("Channel 0", new ScanRequest(), null, null, null));
            // Address 1 from the scan info is reported as the two-digit string "01".
            Assert.Equal("01", found.Single().ProtocolScanInfo.DeviceAddress.Address);

            var subTopology = (CoreChildSubTopology)gateway.Model.CoreChildSubTopology;
            var typeInfo = new TypeInfo(moduleType.Identity.Id, moduleType.BusCategories);
            var modules = Enumerable.Range(0, 2).Select(i => new TestDtmHost(deviceType: moduleType)).ToList();
            foreach (var module in modules)
            {
                var address = new AddressInfo(SystemBusInfo.ProtocolId);
                // Every module is placed at system-bus address 1, so the two modules collide on
                // purpose.
                address.DeviceAddresses.Add(new DeviceAddress<SystemBusDeviceAddress>(0, new SystemBusDeviceAddress(1)));
                module.Model.NetworkData.SetAddressInfo(address);
                topology.Add(module.RuntimeInformation.DtmSystemTag, module.Model, "Module",
                    new ChannelReference(gateway.RuntimeInformation.DtmSystemTag, "Channel 0"));
                subTopology.EndChildAdded(subTopology.BeginChildAdded("Channel 0", typeInfo, module.RuntimeInformation.DtmSystemTag, Guid.Empty, null, null));
            }
            // Both children are listed even though they share a slot, so adding a child does not
            // check for address clashes.
            Assert.Equal(2, subTopology.ChildList.Count);

            // The second module also sits at slot 1: it gets the lowest slot no other module uses.
            var second = modules[1].RuntimeInformation.DtmSystemTag;
            // SetNext is asked for the second module only; the first one stays where it is.
            var result = subTopology.EndSetChildrenAddresses(subTopology.BeginSetChildrenAddresses("Channel 0",
                new FdtList<DeviceAddressInfo>(new DeviceAddressInfo(second, SystemBusInfo.ProtocolId, null)),
                SetDeviceAddressMethod.SetNext, null, null, null));
            Assert.Equal(DeviceAddressSettingResult.Ok, result.Single().SettingResultInformation);
            var moved = (DeviceAddress<SystemBusDeviceAddress>)modules[1].Model.NetworkData.GetAddressInfo(SystemBusInfo.ProtocolId).DeviceAddresses[0];
            // Worked case: the first module holds slot 1, and slot 0 is not in use, so SetNext
            // moves the second module from 1 to 0.
            Assert.Equal((byte)0, moved.ProtocolSpecificDeviceAddress.Address);
        }

        [Fact]
        public void ModulesAddressedInOneBatchGetDistinctSlotsAndTheChildListIsStored()
        {
            var systemBus = new BusCategory(SystemBusInfo.ProtocolId, SystemBusInfo.ProtocolName, BusCategory.CategoryType.Slave);
            var moduleType = new DeviceTypeConfiguration(DeviceTypeCategory.Module,
                new IdentityInfo(Guid.NewGuid().ToString(), "UR20 module", "Telsarel", "1.0"), new DatasetFormatId(Guid.NewGuid()),
                systemBus, CommunicationCapability.Online, new DeviceClassification(DeviceClassification.ClassificationId.Measurement));
            var topology = new ProjectTopology();
            var gateway = new TestDtmHost(isGateway: true, frame: new FrameApplication(topology));
            var subTopology = (CoreChildSubTopology)gateway.Model.CoreChildSubTopology;
            var typeInfo = new TypeInfo(moduleType.Identity.Id, moduleType.BusCategories);
            // Both modules are placed at slot 1.
            var modules = Enumerable.Range(0, 2).Select(i => new TestDtmHost(deviceType: moduleType)).ToList();
            foreach (var module in modules)
            {
                var address = new AddressInfo(SystemBusInfo.ProtocolId);
                address.DeviceAddresses.Add(new DeviceAddress<SystemBusDeviceAddress>(0, new SystemBusDeviceAddress(1)));
                module.Model.NetworkData.SetAddressInfo(address);
                topology.Add(module.RuntimeInformation.DtmSystemTag, module.Model, "Module",
                    new ChannelReference(gateway.RuntimeInformation.DtmSystemTag, "Channel 0"));
                // As in the first test, the module enters the topology before BeginChildAdded
                // names it by its system tag.
                subTopology.EndChildAdded(subTopology.BeginChildAdded("Channel 0", typeInfo, module.RuntimeInformation.DtmSystemTag, Guid.Empty, null, null));
            }

            // Both modules are sent in one list, so each slot given out in the batch counts as
            // taken for the modules that come after it.
            var result = subTopology.EndSetChildrenAddresses(subTopology.BeginSetChildrenAddresses("Channel 0",
                new FdtList<DeviceAddressInfo>(modules.Select(m => new DeviceAddressInfo(m.RuntimeInformation.DtmSystemTag, SystemBusInfo.ProtocolId, null))),
                SetDeviceAddressMethod.SetNext, null, null, null));

            Assert.All(result, r => Assert.Equal(DeviceAddressSettingResult.Ok, r.SettingResultInformation));
            // Trace: both modules start at 1. The first gets the lowest free slot, 0. Slot 0 is
            // then taken, so the second gets 1.
            Assert.Equal(new byte[] { 0, 1 }, modules.Select(m =>
                ((DeviceAddress<SystemBusDeviceAddress>)m.Model.NetworkData.GetAddressInfo(SystemBusInfo.ProtocolId).DeviceAddresses[0]).ProtocolSpecificDeviceAddress.Address));
            // The stored child list is read back (blocking on the task with Result) to check that
            // the new addresses were saved as well as set on the modules.
            var stored = gateway.Model.InstanceDataSource.ReadChildDtmListInfo().Result;
            Assert.Equal(new byte[] { 0, 1 }, stored.Select(c => ((SystemBusDeviceAddress)c.DeviceAddress).Address));
        }
    }
}
