/*
 * Wraps an IChildDtmEvents object so that each notification about a child DTM goes to it through a
 * synchronous call interactor, which InfrastructureService creates anew for every call. Arguments
 * pass through unchanged and in the same order, and no method returns a value. Nothing is
 * subscribed on the wrapped object, because the interface has no events to relay.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IChildDtmEvents.
    /// </summary>
    internal class ChildDtmEventsInteractor : Interactor<IChildDtmEvents>, IChildDtmEvents
    {
#region IChildDtmEvents Members
        /// <summary>
        /// Forwards a change of a child's address information for one protocol. The two Guids keep
        /// their order: the system tag first, then the protocol id.
        /// </summary>
        public void AddressInfoChanged(Guid childDtmSystemTag, Guid protocolId)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, Guid>(WrappedObject.AddressInfoChanged, childDtmSystemTag, protocolId);
        }

        /// <summary>
        /// The list of changed item references is handed on as the same FdtList reference and is
        /// not copied here. An empty or null list reaches the wrapped object exactly as given.
        /// </summary>
        public void DeviceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, FdtList<IdReference>>(WrappedObject.DeviceDataInfoChanged, childDtmSystemTag, changedAccessbileData);
        }

        /// <summary>
        /// Only the system tag travels with this notification, so the single-argument MethodCall
        /// overload is used.
        /// </summary>
        public void GeneralChildDataChanged(Guid childDtmSystemTag)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid>(WrappedObject.GeneralChildDataChanged, childDtmSystemTag);
        }

        public void InstanceDataInfoChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, FdtList<IdReference>>(WrappedObject.InstanceDataInfoChanged, childDtmSystemTag, changedAccessbileData);
        }

        public void InstanceDataValueChanged(Guid childDtmSystemTag, FdtList<IdReference> changedAccessbileData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, FdtList<IdReference>>(WrappedObject.InstanceDataValueChanged, childDtmSystemTag, changedAccessbileData);
        }

        /// <summary>
        /// NetworkDataInfoChanged and ProcessDataInfoChanged share the shape Guid, Guid, list. Both
        /// use the matching three-type MethodCall overload.
        /// </summary>
        public void NetworkDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, Guid, FdtList<IdReference>>(WrappedObject.NetworkDataInfoChanged, childDtmSystemTag, protocolId, changedNetworkDataItems);
        }

        public void ProcessDataInfoChanged(Guid childDtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, Guid, FdtList<IdReference>>(WrappedObject.ProcessDataInfoChanged, childDtmSystemTag, protocolId, changedIOSignalInfos);
        }


#endregion
#region Interactor overrides

        /// <summary>
        /// Empty because IChildDtmEvents declares no events to relay. RemoveEventHandlers mirrors
        /// it.
        /// </summary>
        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
