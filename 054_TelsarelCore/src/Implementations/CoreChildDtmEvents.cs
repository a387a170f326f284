/*
 * Handles frame notifications about child DTMs, and only an address change does any work.
 * AddressInfoChanged queues an operation on the device model's DTM operation controller. That
 * operation finds the child in the channel's sub-topology, fetches the child DTM from the frame
 * topology, and reads the child's address for the given protocol. It then copies that address into
 * the stored child entry and persists the child list. All state comes from the device model passed
 * to the constructor, whose sub-topology is cast to CoreChildSubTopology.
 */
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Hart;
using Cynorix.Dtm.Network.Modbus;
using Fdt.Hart;
using Fdt.Modbus;

using System;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared.Interfaces;

using Telsarel.Core.Shared;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Network;

namespace Telsarel.Core.Implementations
{
    public class CoreChildDtmEvents : IChildDtmEvents
    {
        private static readonly ICoreLogger Logger = LogManager<CoreChildDtmEvents>.GetLogger();

        public CoreChildDtmEvents(ICoreDeviceModel coreDeviceModel)
        {
            CoreDeviceModel = coreDeviceModel;
        }

        protected ICoreDeviceModel CoreDeviceModel { get; set; }
        /// <summary>
        /// Resolved through the device model on every access, so it always uses the model's current
        /// DtmComponent.
        /// </summary>
        protected IDtmOperationController DtmOperationController => CoreDeviceModel.DtmComponent.DtmOperation;


        /// <summary>
        /// The update runs as a controller operation labelled "ChildSubTopology", with default
        /// execution and thread types, instead of running on the notifying call.
        /// </summary>
        public void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
        {
            DtmOperationController.Execute((context, token) => {
                // A child that is not in this channel's list is ignored, so the child DTM is
                // fetched only for known children.
                if (((CoreChildSubTopology)CoreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList.Find(c =>
                        c.SystemTag == childDtmSystemTag) != null)
                {
                    // EndGetDtm is called directly on BeginGetDtm's result, which makes the fetch
                    // synchronous; the child DTM is disposed when the block ends.
                    using (var childDtm =
                        CoreDeviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(
                            CoreDeviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(childDtmSystemTag, null, null))
                    )
                    {
                        var addressInfo = childDtm.NetworkData.GetAddressInfo(protocolId);
                        // If the child has no address info for this protocol, the stored entry is
                        // left unchanged and nothing is written.
                        if (addressInfo != null)
                        {
                            // The same entry is looked up again by SystemTag and changed in place,
                            // so the change is visible in the child list that is written below.
                            var childDtmInfo =
                                ((CoreChildSubTopology)CoreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList
                                    .Find(c => c.SystemTag == childDtmSystemTag);

                            if (childDtmInfo != null)
                            {
                                // Only the first element of DeviceAddresses is used, cast to the
                                // address type of the matching protocol. For any other protocol id
                                // the stored address stays as it is, but the list is still
                                // written.
                                if (protocolId == ModbusTCPInfo.ProtocolId)
                                {
                                    childDtmInfo.DeviceAddress =
                                        ((DeviceAddress<ModbusDeviceTcpAddress>)addressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress;
                                }
                                else if (protocolId == HartBasicInfo.ProtocolId)
                                {
                                    childDtmInfo.DeviceAddress =
                                        ((DeviceAddress<HartDeviceAddress>)addressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress;
                                }
                                else if (protocolId == SystemBusInfo.ProtocolId)
                                {
                                    childDtmInfo.DeviceAddress =
                                        ((DeviceAddress<SystemBusDeviceAddress>)addressInfo.DeviceAddresses[0]).ProtocolSpecificDeviceAddress;
                                }
                                // The operation blocks until the child list has been persisted
                                // through the instance data source.
                                CoreDeviceModel.InstanceDataSource.WriteChildDtmListInfo().Wait();
                            }
                        }
                    }
                }
            }, null, null, default(DtmOperationExecutionType), default(DtmOperationThreadType), "ChildSubTopology");
        }

        /// <summary>
        /// This notification and the ones below have empty bodies, so they return at once and have
        /// no effect.
        /// </summary>
        public void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
           
        }

        public void GeneralChildDataChanged(Guid childDtmSystemTag)
        {
           
        }

        public void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
           
        }

        public void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
           
        }

        public void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            
        }

        public void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
           
        }
    }
}
