/*
 * Stands in for an INetworkData object. Each property access, method call and event goes through a
 * per-call interactor from the infrastructure service, which logs it and wraps FDT objects that
 * cross over. Events of the wrapped object are caught by private handlers, subscribed in
 * AddEventHandlers, and re-raised to this object's own subscribers through an event interactor.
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
    /// Represents the interactor of type INetworkData.
    /// </summary>
    internal class NetworkDataInteractor : Interactor<INetworkData>, INetworkData
    {
#region INetworkData Members
        public FdtList<BusCategory> ActiveProtocols
        {
            // A getter lambda, rather than the value, is passed so that the read happens inside
            // the property interactor's logging.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<FdtList<BusCategory>>("ActiveProtocols", () => WrappedObject.ActiveProtocols); }
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<FdtList<BusCategory>>("ActiveProtocols", v => WrappedObject.ActiveProtocols = v, value); }
        }

        /// <summary>
        /// Subscribers attach here, not to the wrapped object; the field is raised only from
        /// InvokeAddressInfoChanged.
        /// </summary>
        public event AddressInfoChangedEventHandler AddressInfoChanged;

        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            // Passing the method group lets the log use the name GetAddressInfo; protocolId and
            // the result go through CheckArgument.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, AddressInfo>(WrappedObject.GetAddressInfo, protocolId);
        }

        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, NetworkDataInfo>(WrappedObject.GetNetworkDataInfo, protocolId);
        }

        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;

        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<AddressInfo>(WrappedObject.SetAddressInfo, deviceAddresses);
        }

        public void SetNetworkData(NetworkData networkData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<NetworkData>(WrappedObject.SetNetworkData, networkData);
        }


#endregion
#region Interactor overrides

        /// <summary>
        /// Hooks the wrapped object's two events to the forwarding handlers below;
        /// RemoveEventHandlers undoes exactly these subscriptions.
        /// </summary>
        protected override void AddEventHandlers()
        {
            WrappedObject.AddressInfoChanged += new AddressInfoChangedEventHandler(InvokeAddressInfoChanged);
            WrappedObject.NetworkDataInfoChanged += new NetworkDataInfoChangedEventHandler(InvokeNetworkDataInfoChanged);

        }

        protected override void RemoveEventHandlers()
        {
            // Removing a newly built delegate works because delegates compare equal when their
            // target and method match.
            WrappedObject.AddressInfoChanged -= new AddressInfoChangedEventHandler(InvokeAddressInfoChanged);
            WrappedObject.NetworkDataInfoChanged -= new NetworkDataInfoChangedEventHandler(InvokeNetworkDataInfoChanged);

        }
        #endregion
        #region INetworkData event invocation

        private void InvokeAddressInfoChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedDeviceAddresses)
        {
            // The AddressInfoChanged field is read each time the wrapped object raises its event,
            // so handlers added later still receive later events.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, Guid, FdtList<IdReference>>("AddressInfoChanged", AddressInfoChanged, dtmSystemTag, protocolId, changedDeviceAddresses);
        }

        private void InvokeNetworkDataInfoChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, Guid, FdtList<IdReference>>("NetworkDataInfoChanged", NetworkDataInfoChanged, dtmSystemTag, protocolId, changedNetworkDataItems);
        }

        #endregion
    }
}
