using System;
using Fdt;
using Cynorix.Dtm.Network;
using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers.Parameter;


namespace AppDomainExtension
{
    /// <summary>
    /// Caller-side INetworkData: the host uses plain values and events, and the marshaller only
    /// deals in carriers.
    /// </summary>
    internal class NetworkDataProxy : ProxyBase<INetworkDataRemoteable>, INetworkData
    {
        #region Events

        private AddressInfoChangedEventHandler _addressInfoChangedEventHandler;
        private NetworkDataInfoChangedEventHandler _networkDataInfoChangedEventHandler;

        /// <summary>
        /// Event which will be raised after one or more address infos have changed. Only addresses assigned to a device can be changed.
        /// </summary>
        /// <remarks>
        /// For example this could happen by renumbering the device.
        /// </remarks>
        public event AddressInfoChangedEventHandler AddressInfoChanged
        {
            add
            {
                // The marshaller's event is subscribed only once, when the first host handler
                // arrives, so there is one cross-boundary link per event.
                if (_addressInfoChangedEventHandler == null)
                {
                    Marshaller.AddressInfoChanged += RaiseAddressInfoChanged;
                }
                _addressInfoChangedEventHandler += value;
            }
            remove
            {
                // The marshaller subscription is dropped only when the last host handler has been
                // removed.
                _addressInfoChangedEventHandler -= value;

                if (_addressInfoChangedEventHandler == null)
                {
                    Marshaller.AddressInfoChanged -= RaiseAddressInfoChanged;
                }
            }
        }

        /// <summary>
        /// Event which will be raised after one or more network data infos have
        /// changed. Only network data related to a device can be changed.
        /// </summary>
        /// <remarks>
        /// For example this could happen by renumbering the device.
        /// </remarks>
        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged
        {
            add
            {
                // This follows the same first-add rule as AddressInfoChanged, with a separate
                // handler list for this event.
                if (_networkDataInfoChangedEventHandler == null)
                {
                    Marshaller.NetworkDataInfoChanged += RaiseNetworkDataInfoChanged;
                }
                _networkDataInfoChangedEventHandler += value;
            }
            remove
            {
                // The link to the marshaller is dropped once this event's list becomes empty; the
                // other event is not affected.
                _networkDataInfoChangedEventHandler -= value;

                if (_networkDataInfoChangedEventHandler == null)
                {
                    Marshaller.NetworkDataInfoChanged -= RaiseNetworkDataInfoChanged;
                }
            }
        }

        #endregion

        internal NetworkDataProxy(INetworkDataRemoteable marshaller)
            : base(marshaller)
        {
        }

        #region INetworkData Attribute-/Eigenschaften

        /// <summary>
        /// Gets or sets the supported protocols
        /// </summary>
        /// <value>The supported protocols.</value>
        public FdtList<BusCategory> ActiveProtocols
        {
            get
            {
                // Every read goes across the boundary and unwraps a new carrier, so nothing is
                // cached on this side.
                return SafeGet<FdtList<BusCategory>>(Marshaller.ActiveProtocols);
            }
            set
            {
                // The value is wrapped before crossing; the marshaller's setter unwraps it again
                // for the real object.
                Marshaller.ActiveProtocols = ParameterCarrierFactory.Create<FdtList<BusCategory>>(value);
            }
        }

        #endregion

        #region INetworkData Methods

        /// <summary>
        /// Returns the address information of a specific device.
        /// </summary>
        /// <param name="protocolId">Id of the protocol.</param>
        /// <returns>
        /// Device address information.
        /// </returns>
        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            return InvokeSynchronous(Marshaller.GetAddressInfo, protocolId);
        }

        /// <summary>
        /// Updates the address information in the device.
        /// </summary>
        /// <param name="deviceAddresses">The device address information.</param>
        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
            InvokeSynchronousVoid(Marshaller.SetAddressInfo, deviceAddresses);
        }

        /// <summary>
        /// Provides management information for network data (e.g. process data) which is supported by the device.
        /// </summary>
        /// <param name="protocolId">Id of the protocol.</param>
        /// <returns>
        /// Returns the device network data information
        /// </returns>
        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return InvokeSynchronous(Marshaller.GetNetworkDataInfo, protocolId);
        }

        /// <summary>
        /// Updates the network data in the device.
        /// </summary>
        /// <param name="networkData">The network data.</param>
        public void SetNetworkData(NetworkData networkData)
        {
            InvokeSynchronousVoid(Marshaller.SetNetworkData, networkData);
        }

        #endregion

        #region EventRaising

        private void RaiseAddressInfoChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> protocolId, ParameterCarrier<FdtList<IdReference>> changedDeviceAddresses)
        {
            // An empty list is skipped, which covers a handler removed while a remote raise was in
            // flight.
            if (_addressInfoChangedEventHandler != null)
            {
                // The carriers are unwrapped so the host handlers get the same signature as the
                // plain INetworkData event.
                _addressInfoChangedEventHandler(SafeGet(dtmSystemTag), SafeGet(protocolId), SafeGet(changedDeviceAddresses));
            }
        }

        private void RaiseNetworkDataInfoChanged(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> protocolId, ParameterCarrier<FdtList<IdReference>> changedNetworkDataItems)
        {
            if (_networkDataInfoChangedEventHandler != null)
            {
                _networkDataInfoChangedEventHandler(SafeGet(dtmSystemTag), SafeGet(protocolId), SafeGet(changedNetworkDataItems));
            }
        }

        #endregion
    }
}
