/*
 * Holds one device's network data: address info and network data info keyed by protocol id, plus
 * the list of active protocols. The constructor seeds both maps with a single protocol taken from
 * the active device, so lookups for other ids return null and SetAddressInfo ignores them. Address
 * changes raise AddressInfoChanged; both address changes and active-protocol changes are saved
 * through the instance data source, blocking until the write finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt.Modbus;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Datatypes.URSystemBus;
using Telsarel.Datatypes.URSystemBus.Network;


namespace Telsarel.Core.Implementations
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// The KnownType entries let the data contract serializer handle the two generic device address
    /// types used for Modbus TCP and the system bus.
    /// </summary>
    [DataContract]
    [KnownType(typeof(DeviceAddress<ModbusDeviceTcpAddress>))]
    [KnownType(typeof(DeviceAddress<SystemBusDeviceAddress>))]
    public class CoreNetworkData : INetworkData
    {
        protected ICoreDeviceModel CoreDeviceModel { get; set; }

        protected IDictionary<Guid, AddressInfo> _addressInfos;
        protected IDictionary<Guid, NetworkDataInfo> _networkDataInfos;
        protected FdtList<BusCategory> _activeProtocols;
        
        public CoreNetworkData(ICoreDeviceModel coreDeviceModel)
        {
            this.CoreDeviceModel = coreDeviceModel;

            // The protocol is taken from the active device's first Master bus category; if there
            // is none, the first Slave category is used, and First throws when there is neither.
            var masterCategory =
                this.CoreDeviceModel.DtmComponent.RuntimeInformation.GetActiveDevice()
                    .BusCategories.FirstOrDefault(c => c.CommunicationType == BusCategory.CategoryType.Master);

            var moduleProtocolId = masterCategory != null ? masterCategory.ProtocolId
                : this.CoreDeviceModel.DtmComponent.RuntimeInformation.GetActiveDevice()
                    .BusCategories.First(c => c.CommunicationType == BusCategory.CategoryType.Slave)
                    .ProtocolId;

            // The address list starts empty until SetAddressInfo fills it.
            _addressInfos = new Dictionary<Guid, AddressInfo>
            {
                {
                    moduleProtocolId, new AddressInfo(moduleProtocolId)
                    {
                        DeviceAddresses = new FdtList<DeviceAddress>(){}
                    }
                }
            };

            _networkDataInfos = new Dictionary<Guid, NetworkDataInfo>()
            {
                {moduleProtocolId, new NetworkDataInfo(moduleProtocolId, false)}
            };

            _activeProtocols = new FdtList<BusCategory>();
        }

        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            if (_addressInfos.ContainsKey(protocolId))
            {
                return _addressInfos[protocolId];
            }
            return null;
        }

        /// <summary>
        /// Only protocols already in the map are updated: the stored entry takes over the new
        /// DeviceAddresses list, listeners get the Ids of all addresses in that list as
        /// culture-invariant strings, and then the data is written out synchronously. The event
        /// fires before the write, so handlers see the new addresses before they are saved.
        /// </summary>
        public void SetAddressInfo(AddressInfo addressInfo)
        {
            if (_addressInfos.ContainsKey(addressInfo.ProtocolId))
            {
                _addressInfos[addressInfo.ProtocolId].DeviceAddresses = addressInfo.DeviceAddresses;
                var changedDeviceAddressReference = new FdtList<IdReference>();
                changedDeviceAddressReference.AddRange(addressInfo
                    .DeviceAddresses.Select(deviceAddress =>
                        new IdReference(Convert.ToString(deviceAddress.Id, System.Globalization.CultureInfo.InvariantCulture))));

                this.OnAddressInfoChanged(this.CoreDeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag,
                    addressInfo.ProtocolId, changedDeviceAddressReference);
                this.CoreDeviceModel.InstanceDataSource.WriteNetworkDataInfo().Wait();
            }
        }

        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            if (_networkDataInfos.ContainsKey(protocolId))
            {
                return _networkDataInfos[protocolId];
            }
            return null;
        }

        public void SetNetworkData(NetworkData networkData)
        {
        }

        public FdtList<BusCategory> ActiveProtocols
        {
            get => _activeProtocols;
            set
            {
                _activeProtocols = value;
                // Wait blocks the setter until the write completes, so assigning ActiveProtocols
                // is a synchronous save.
                this.CoreDeviceModel.InstanceDataSource.WriteNetworkDataInfo().Wait();
            }
        }

        public event AddressInfoChangedEventHandler AddressInfoChanged;

        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;

        protected virtual void OnAddressInfoChanged(Guid dtmSystemtag, Guid protocolId,
            FdtList<IdReference> changedDeviceAddressReference)
        {
            // Copying the delegate to a local first means an unsubscribe on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var handler = AddressInfoChanged;
            handler?.Invoke(dtmSystemtag, protocolId, changedDeviceAddressReference);
        }

        protected virtual void OnNetworkDataInfoChanged(Guid dtmSystemtag, Guid protocolId,
            FdtList<IdReference> changedNetworkdataItems)
        {
            var handler = NetworkDataInfoChanged;
            handler?.Invoke(dtmSystemtag, protocolId, changedNetworkdataItems);
        }
    }

}
