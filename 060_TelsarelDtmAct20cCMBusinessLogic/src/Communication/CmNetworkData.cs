/*
 * Exposes the CANopen module address, kept in the offline dataset's "ModuleAddress" byte
 * parameter, as FDT address information. Setting the address writes the parameter, saves the
 * dataset and announces the change through the event aggregator. The constructor's subscription to
 * ParameterChanged turns any change touching "ModuleAddress" into an AddressInfoChanged event.
 * Network data calls return fixed values.
 */
using System;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm.Network;
using Fdt.Exceptions;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.Common;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.CANopen.DataTypes;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Communication
{
    internal class CmNetworkData : INetworkData
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly ByteOfflineParameter _moduleAddressParameter;
        private readonly OfflineParameterModel _offlineDataset;
        private readonly Guid _dtmSystemTag;
        private readonly IDataset _dataset;

        public CmNetworkData(IEventAggregator eventAggregator, OfflineParameterModel offlineDataset, Guid dtmSystemTag, IDataset dataset)
        {
            _offlineDataset = offlineDataset;
            _dtmSystemTag = dtmSystemTag;
            _dataset = dataset;
            _eventAggregator = eventAggregator;
            _eventAggregator.ParameterChanged += HandleParameterChange;
            // The dataset must hold "ModuleAddress" as a byte parameter; otherwise this field is
            // null and the address methods throw NullReferenceException.
            _moduleAddressParameter = _offlineDataset.ParameterAccess.GetParameter("ModuleAddress") as ByteOfflineParameter;
        }

        public event AddressInfoChangedEventHandler AddressInfoChanged;

        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged
        {
            // Handlers added here are discarded, so subscribers to this event are never called.
            add
            {
            }

            remove
            {
            }
        }

        public FdtList<BusCategory> ActiveProtocols { get; set; }

        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return new NetworkDataInfo(protocolId, false);
        }

        public void SetNetworkData(NetworkData networkData)
        {
        }

        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            // The returned info is always for CanOpenInfo.ProtocolGuid with one address, whatever
            // protocolId is passed.
            var moduleAddress = _moduleAddressParameter.Value;
            var deviceAddress = new DeviceAddress<CanOpenDeviceAddress>
            {
                ProtocolSpecificDeviceAddress = new CanOpenDeviceAddress(moduleAddress)
            };
            var info = new AddressInfo(CanOpenInfo.ProtocolGuid)
            {
                DeviceAddresses = new FdtList<DeviceAddress>(deviceAddress),
            };
            return info;
        }

        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
            // Only the first address is used, and the cast throws InvalidCastException for a
            // non-CANopen address.
            var address = ((DeviceAddress<CanOpenDeviceAddress>)deviceAddresses.DeviceAddresses[0]).ProtocolSpecificDeviceAddress;
            _moduleAddressParameter.Value = address.Address;
            _offlineDataset.Save(_dataset, true);
            // This notification is what leads, through HandleParameterChange, to
            // AddressInfoChanged being raised.
            _eventAggregator.OnParameterChanged(new[] { "ModuleAddress" }, DataSource.Offline, false, true, false);
        }

        private void OnAddressInfoChanged()
        {
            if (AddressInfoChanged != null)
            {
                // The change names a single reference with id "1".
                var referenceToChange = new IdReference(1.ToString(CultureInfo.InvariantCulture));
                AddressInfoChanged(this._dtmSystemTag, CanOpenInfo.ProtocolGuid, new FdtList<IdReference>(referenceToChange));
            }
        }

        private void HandleParameterChange(object sender, ParameterChangedEventArgs e)
        {
            // A null list is treated as meaning anything may have changed, so the event is raised
            // in that case too.
            if (e.ChangedParameters == null || e.ChangedParameters.Contains("ModuleAddress"))
            {
                OnAddressInfoChanged();
            }
        }
    }
}
