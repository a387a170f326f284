using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Supplies address and network data for one Modbus protocol id. The network data is read-only.
    /// </summary>
    public class CbxModbusNetworkDataProvider : NetworkDataBase
    {
        public CbxModbusNetworkDataProvider(DeviceModelBase deviceModel) 
            : base(deviceModel)
        {}

        /// <summary>
        /// Initializes the address information.
        /// </summary>
        /// <returns>List of addresses information. Key is the protocol id.</returns>
        protected override Dictionary<Guid, AddressInfo> InitializeAddressInfo()
        {
            // This GUID must stay identical to the dictionary key below, because the key is the
            // protocol id. The device address list starts empty.
            var addressInfo = new AddressInfo(new Guid("CF811533-185F-4235-A1AE-9ED5B6F9E8FF"))
            {
                DeviceAddresses = new FdtList<DeviceAddress>()
            };

            return new Dictionary<Guid, AddressInfo>() { { new Guid("CF811533-185F-4235-A1AE-9ED5B6F9E8FF"), addressInfo } };
        }

        protected override NetworkDataInfo GetNetworkDataInfoImpl(Guid protocolId)
        {
            // Returns a single item with index 0 that holds default Modbus network data, whatever
            // protocolId is passed.
            var networkData = new NetworkData<ModbusNetworkData>(0, new ModbusNetworkData());
            var networkDataInfo = new NetworkDataInfo(protocolId, false)
            {
                NetworkDataItems = new FdtList<NetworkDataItem>(networkData)
            };

            return networkDataInfo;
        }

        /// <summary>
        /// Sets the network data.
        /// </summary>
        /// <param name="networkData">The network data.</param>
        protected override void SetNetworkDataImpl(NetworkData networkData)
        {
            // Every attempt to set network data fails.
            throw new FdtOperationFailedException("Network data is not writable.");
        }

        /// <summary>
        /// Gets the address knownTypes. Normally: 
        ///                 yield return typeof (T);
        ///                 yield return typeof (DeviceAddress<T>);
        /// </summary>
        /// <returns>A list of knownTypes to be used when creating address info.</returns>
        protected override IEnumerable<Type> GetDeviceAddressKnownTypes() 
        {
            // Both the address type and its DeviceAddress wrapper are listed as known types for
            // the address info.
            yield return typeof(ModbusDeviceSerialAddress);
            yield return typeof(DeviceAddress<ModbusDeviceSerialAddress>);
        }
    }
}
