/*
 * Implements IChildDtmEvents explicitly and forwards each of its seven notifications unchanged to
 * a protected abstract method with the same name and parameters. Because the interface methods are
 * explicit, callers reach them only through an IChildDtmEvents reference, while subclasses handle
 * the events by overriding the protected methods. No argument is checked, copied or filtered on
 * the way.
 */
namespace SydaRio.DtmManager.Communication
{
    using System;

    using Fdt;
    using Cynorix.Dtm;

    public abstract class ChildDtmEventsBase : IChildDtmEvents
    {
        protected ChildDtmEventsBase()
        {
        }

        /// <summary>
        /// Every handler receives the childDtmSystemTag of the event. Three of them also get a
        /// protocol id, and five get an FdtList of IdReference items.
        /// </summary>
        protected abstract void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId);

        protected abstract void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems);

        protected abstract void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos);

        protected abstract void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);

        protected abstract void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);

        protected abstract void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData);

        protected abstract void GeneralChildDataChanged(Guid childDtmSystemTag);

        /// <summary>
        /// Each explicit implementation below is a single forwarding call, so any list it receives,
        /// null included, reaches the subclass as the same reference.
        /// </summary>
        void IChildDtmEvents.AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
        {
            AddressInfoChanged(childDtmSystemTag, protocolId);
        }

        void IChildDtmEvents.NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            NetworkDataInfoChanged(childDtmSystemTag, protocolId, changedNetworkDataItems);
        }

        void IChildDtmEvents.ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
            ProcessDataInfoChanged(childDtmSystemTag, protocolId, changedIOSignalInfos);
        }

        void IChildDtmEvents.InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            InstanceDataInfoChanged(childDtmSystemTag, changedAccessibleData);
        }

        void IChildDtmEvents.InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            InstanceDataValueChanged(childDtmSystemTag, changedAccessibleData);
        }
        
        void IChildDtmEvents.DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessibleData)
        {
            DeviceDataInfoChanged(childDtmSystemTag, changedAccessibleData);
        }

        void IChildDtmEvents.GeneralChildDataChanged(Guid childDtmSystemTag)
        {
            GeneralChildDataChanged(childDtmSystemTag);
        }
    }
}
