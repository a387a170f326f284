/*
 * Holds fixed network information for the active device's protocol. The constructor reads the
 * protocol id of the active device's first bus category once. From it, it builds a NetworkDataInfo
 * with the flag false and an AddressInfo with an empty address list. The getters ignore the
 * protocol id they receive and return these same objects. Both setters discard their input, so the
 * stored data never changes and neither change event is raised here.
 */
using System;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    /// This interface has not yet been implemented in this DTM.
    /// </summary>
    public class CoreNetworkData : INetworkData
    {
        private readonly ICoreDeviceModel _coreDeviceModel;
        private readonly AddressInfo _addressInfo;
        private readonly NetworkDataInfo _networkDataInfo;

        /// <summary>
        /// Create a new <see cref="CoreNetworkData"/> instance.
        /// </summary>
        /// <param name="coreDeviceModel">The dtm's device model.</param>
        public CoreNetworkData(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;

            // Requires an active device with at least one bus category, because First throws
            // InvalidOperationException on an empty list.
            var protocolId = _coreDeviceModel.DtmComponent.RuntimeInformation.GetActiveDevice().BusCategories.First().ProtocolId;

            _networkDataInfo = new NetworkDataInfo(protocolId, false);
            _addressInfo = new AddressInfo(protocolId)
            {
                DeviceAddresses = new FdtList<DeviceAddress>()
            };
        }

        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            // Every call returns the same instance, so edits a caller makes to its DeviceAddresses
            // are seen by all later callers.
            return _addressInfo;
        }

        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
        }

        /// <inheritdoc />
        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return _networkDataInfo;
        }

        /// <inheritdoc />
        public void SetNetworkData(NetworkData networkData)
        {
        }

        /// <inheritdoc />
        public FdtList<BusCategory> ActiveProtocols { get; set; }

        /// <inheritdoc />
        public event AddressInfoChangedEventHandler AddressInfoChanged;

        /// <inheritdoc />
        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;
    }
}
