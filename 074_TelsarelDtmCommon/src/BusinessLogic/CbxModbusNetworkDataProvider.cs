/*
 * Supplies network data for the device model under one protocol only. Every network data item is
 * mapped to the CBX protocol id. The address table and the network data table each hold a single
 * entry keyed by that id, and the entry's device address list starts empty.
 */
namespace Telsarel.Dtm.Common.BusinessLogic
{
    using SydaRio.DtmManager.Communication;
    using SydaRio.DtmManager.FdtIntegration;
    using System;
    using System.Collections.Generic;
    using Cynorix.Dtm.Network;
    using Datatypes;

    // CBX Fieldbus specific
    public class CbxModbusNetworkDataProvider : NetworkDataBase
    {
        public CbxModbusNetworkDataProvider(SydaRio.DtmManager.FdtIntegration.DeviceModelBase deviceModel)
            : base(deviceModel)
        {
        }

        protected override Guid GetNetworkDataProtocolId(NetworkData networkData)
        {
            // The argument is ignored, so any network data maps to the same protocol id.
            return Constants.CbxProtocolId;
        }

        protected override Dictionary<Guid, AddressInfo> InitializeAddressInfo()
        {
            return new Dictionary<Guid, AddressInfo>
                         {
                             { Constants.CbxProtocolId,
                                   new AddressInfo(Constants.CbxProtocolId) { DeviceAddresses = new Fdt.FdtList<DeviceAddress>() } }
                         };
        }

        protected override Dictionary<Guid, NetworkDataInfo> InitializeNetworkDataInfo()
        {
            // The only network data entry is the CBX one, created with false as its second
            // argument.
            return new Dictionary<Guid, NetworkDataInfo> { { Constants.CbxProtocolId, new NetworkDataInfo(Constants.CbxProtocolId, false) } };
        }
    }
}
