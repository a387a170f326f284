using System;
using Fdt;
using Cynorix.Dtm.Network;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Carriers.Parameter;


namespace AppDomainExtension
{
    /// <summary>
    /// The Infrastructure LinkDemand limits which code may link to this marshaller.
    /// </summary>
    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
    internal class NetworkDataMarshaller : MarshallerBase<INetworkData>, INetworkDataRemoteable
    {
        #region Events

        /// <summary>
        /// These fields hold the remote subscribers of each event; null means nobody is listening
        /// and the real object is not hooked.
        /// </summary>
        private AddressInfoChangedEventHandlerRemoteable _addressInfoChangedEventHandlerRemoteable;
        private NetworkDataInfoChangedEventHandlerRemoteable _networkDataInfoChangedEventHandlerRemoteable;

        /// <summary>
        /// Event which will be raised after one or more address infos have changed. Only addresses assigned to a device can be changed.
        /// </summary>
        /// <remarks>
        /// For example this could happen by renumbering the device.
        /// </remarks>
        public event AddressInfoChangedEventHandlerRemoteable AddressInfoChanged
        {
            add
            {
                // The real object's event is hooked only on the first remote subscriber, which
                // keeps exactly one hook per event.
                if (_addressInfoChangedEventHandlerRemoteable == null)
                {
                    RealObject.AddressInfoChanged += RaiseAddressInfoChanged;
                }
                _addressInfoChangedEventHandlerRemoteable += value;
            }
            remove
            {
                // Unhook from the real object only after the last remote subscriber is removed;
                // unhooking earlier would silence the remaining subscribers.
                _addressInfoChangedEventHandlerRemoteable -= value;

                if (_addressInfoChangedEventHandlerRemoteable == null)
                {
                    RealObject.AddressInfoChanged -= RaiseAddressInfoChanged;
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
        public event NetworkDataInfoChangedEventHandlerRemoteable NetworkDataInfoChanged
        {
            add
            {
                // The same first-subscriber rule as AddressInfoChanged applies here, but each
                // event keeps its own handler list.
                if (_networkDataInfoChangedEventHandlerRemoteable == null)
                {
                    RealObject.NetworkDataInfoChanged += RaiseNetworkDataInfoChanged;
                }
                _networkDataInfoChangedEventHandlerRemoteable += value;
            }
            remove
            {
                // Removing before testing for null means the real object is unhooked exactly when
                // this list becomes empty.
                _networkDataInfoChangedEventHandlerRemoteable -= value;

                if (_networkDataInfoChangedEventHandlerRemoteable == null)
                {
                    RealObject.NetworkDataInfoChanged -= RaiseNetworkDataInfoChanged;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes a NetworkDataMarshaller object.
        /// </summary>
        /// <param name="realObject">The real object.</param>
        internal NetworkDataMarshaller(INetworkData realObject)
            : base(realObject)
        {
        }

        #region INetworkData Attribute-/Eigenschaften

        /// <summary>
        /// Gets or sets the supported protocols
        /// </summary>
        /// <value>The supported protocols.</value>
        public ParameterCarrier<FdtList<BusCategory>> ActiveProtocols
        {
            get
            {
                // The getter returns a fresh carrier around the current list on every read.
                return ParameterCarrierFactory.Create(RealObject.ActiveProtocols);
            }
            set
            {
                // The setter unwraps the carrier, so the real object only ever gets a plain
                // FdtList.
                RealObject.ActiveProtocols = SafeGet<FdtList<BusCategory>>(value);
            }
        }
        #endregion

        #region EventRaising

        private void RaiseAddressInfoChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedDeviceAddresses)
        {
            // A subscriber may leave after the real object raised the event, so an empty list is
            // skipped.
            if (_addressInfoChangedEventHandlerRemoteable != null)
            {
                // Every argument, including the Guid values, is wrapped in a carrier so the remote
                // handler receives only types that can cross the boundary.
                _addressInfoChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(protocolId), ParameterCarrierFactory.Create(changedDeviceAddresses));
            }
        }

        private void RaiseNetworkDataInfoChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            if (_networkDataInfoChangedEventHandlerRemoteable != null)
            {
                _networkDataInfoChangedEventHandlerRemoteable(ParameterCarrierFactory.Create(dtmSystemTag), ParameterCarrierFactory.Create(protocolId), ParameterCarrierFactory.Create(changedNetworkDataItems));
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
        public ParameterCarrier<AddressInfo> GetAddressInfo(ParameterCarrier<Guid> protocolId)
        {
            // Synchronous call: the carrier is unwrapped for the real object, and its result is
            // wrapped again for the return.
            return InvokeSynchronous(RealObject.GetAddressInfo, protocolId);
        }

        /// <summary>
        /// Updates the address information in the device.
        /// </summary>
        /// <param name="deviceAddresses">The device address information.</param>
        public void SetAddressInfo(ParameterCarrier<AddressInfo> deviceAddresses)
        {
            InvokeSynchronousVoid(RealObject.SetAddressInfo, deviceAddresses);
        }

        /// <summary>
        /// Provides management information for network data (e.g. process data) which is supported by the device.
        /// </summary>
        /// <param name="protocolId">Id of the protocol.</param>
        /// <returns>
        /// Returns the device network data information
        /// </returns>
        public ParameterCarrier<NetworkDataInfo> GetNetworkDataInfo(ParameterCarrier<Guid> protocolId)
        {
            return InvokeSynchronous(RealObject.GetNetworkDataInfo, protocolId);
        }

        /// <summary>
        /// Updates the network data in the device.
        /// </summary>
        /// <param name="networkData">The network data.</param>
        public void SetNetworkData(ParameterCarrier<NetworkData> networkData)
        {
            InvokeSynchronousVoid(RealObject.SetNetworkData, networkData);
        }

        #endregion
    }
}
