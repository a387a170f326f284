/*
 * Keeps a device's per-protocol address and network-data records in memory, loading them from the
 * device model's dataset when it is built and writing changes back under keys formed from the
 * protocol id. Getters fill a missing dictionary from the subclass's Initialize methods, persist
 * it, and hand out clones. Setters store a clone, persist it, and then raise a change event naming
 * the affected ids. Subclasses supply the default records and map a NetworkData item to its
 * protocol.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Communication
{
    public abstract class NetworkDataBase : INetworkData
    {
        /// <summary>
        /// Its dataset holds every persisted record, and its DtmSystemTag is passed to every event
        /// handler.
        /// </summary>
        private readonly DeviceModelBase _deviceModel;
        /// <summary>
        /// Used only by the event add and remove accessors; the Invoke methods read the delegates
        /// without taking it.
        /// </summary>
        private readonly object _eventLock = new object();
        /// <summary>
        /// Keyed by protocol id; stays null when nothing was loaded, so the first Get or Set builds
        /// defaults through InitializeAddressInfo.
        /// </summary>
        private IDictionary<Guid, AddressInfo> _addressInfos;
        private FdtList<BusCategory> _activeprotocols;
        private IDictionary<Guid, NetworkDataInfo> _networkDataInfos;

        protected NetworkDataBase(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;

            // Initialize only loads persisted data and calls no abstract member, so it runs from
            // the base constructor before any subclass constructor body.
            Initialize();
        }

        private event AddressInfoChangedEventHandler _addressInfoChanged;

        private event NetworkDataInfoChangedEventHandler _networkDataInfoChanged;

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        public event AddressInfoChangedEventHandler AddressInfoChanged
        {
            add
            {
                lock (_eventLock)
                {
                    _addressInfoChanged += value;
                }
            }
            remove
            {
                lock (_eventLock)
                {
                    _addressInfoChanged -= value;
                }
            }
        }

        public event NetworkDataInfoChangedEventHandler NetworkDataInfoChanged
        {
            add
            {
                lock (_eventLock)
                {
                    _networkDataInfoChanged += value;
                }
            }
            remove
            {
                lock (_eventLock)
                {
                    _networkDataInfoChanged -= value;
                }
            }
        }

        /// <summary>
        /// Assigning a list persists each bus category; assigning null clears the field but saves
        /// nothing.
        /// </summary>
        public FdtList<BusCategory> ActiveProtocols
        {
            get
            {
                return _activeprotocols;
            }
            set{
                _activeprotocols = value;
                if (_activeprotocols != null)
                {
                    SaveActiveProtocols(_activeprotocols);
                }
            }
        }

        /// <summary>
        /// Returns a clone, so changes a caller makes to the result never reach the stored record;
        /// an unknown protocol id gives null.
        /// </summary>
        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            if (_addressInfos == null)
            {
                // Defaults are saved at once so a later load from the dataset finds them.
                _addressInfos = InitializeAddressInfo();
                SaveAddressInfos();
            }

            return _addressInfos.ContainsKey(protocolId) ?
                _addressInfos[protocolId].Clone() :
                null ;
        }

        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
            if (deviceAddresses == null)
            {
                throw new ArgumentNullException("deviceAddresses");
            }

            if (_addressInfos == null)
            {
                _addressInfos = InitializeAddressInfo();
                SaveAddressInfos();
            }

            // The clone is what gets stored, so later edits to the caller's object do not alter
            // the dictionary.
            AddressInfo setAddressInfo = deviceAddresses.Clone();

            if (_addressInfos.ContainsKey(deviceAddresses.ProtocolId))
            {
                _addressInfos[deviceAddresses.ProtocolId] = setAddressInfo;
            }
            else
            {
                _addressInfos.Add(deviceAddresses.ProtocolId, setAddressInfo);
            }

            // The event lists every address in the new record, not only changed ones, each Id in
            // invariant-culture form, e.g. Id 5 becomes "5".
            FdtList<IdReference> addressData = new FdtList<IdReference>();
            addressData.AddRange(deviceAddresses.DeviceAddresses.Select(
                deviceAddress =>
                new IdReference(Convert.ToString(deviceAddress.Id, CultureInfo.InvariantCulture))));

            SaveAddressInfo(deviceAddresses, true);

            // The event fires only after the record has been saved.
            InvokeAddressInfoChanged(deviceAddresses.ProtocolId, addressData);

        }

        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            if (_networkDataInfos == null)
            {
                _networkDataInfos = InitializeNetworkDataInfo();
                SaveNetworkDataInfos();
            }

            return _networkDataInfos.ContainsKey(protocolId) ? 
                _networkDataInfos[protocolId].Clone() : 
                null;
        }

        /// <summary>
        /// Replaces only an existing writable item with the same Id; an unknown protocol, unknown
        /// Id or read-only item changes nothing, saves nothing and raises no event.
        /// </summary>
        public void SetNetworkData(NetworkData networkData)
        {
            if (networkData == null)
            {
                throw new ArgumentNullException("networkData");
            }

            if (_networkDataInfos == null)
            {
                _networkDataInfos = InitializeNetworkDataInfo();
                SaveNetworkDataInfos();
            }

            //get the network data info according to the protocol type
            var protocolId = GetNetworkDataProtocolId(networkData);

            if (_networkDataInfos.ContainsKey(protocolId))
            {
                var networkDataInfo = _networkDataInfos[protocolId];
                // Stored as a clone so the caller's object stays separate from the saved record.
                var changedNetworkData = networkData.Clone() as NetworkData;

                if (SetNetWorkData(networkDataInfo.NetworkDataItems, changedNetworkData))
                {
                    SaveNetworkDataInfo(networkDataInfo, true);

                    // Unlike SetAddressInfo, the event names just the one changed item.
                    var networkDataIds = new FdtList<IdReference> { new IdReference(Convert.ToString(networkData.Id, CultureInfo.InvariantCulture)) };
                    InvokeNetworkDataInfoChanged(networkDataInfo.ProtocolId, networkDataIds);
                }
            }
        }

        protected void InvokeAddressInfoChanged(Guid protocolId, FdtList<IdReference> changedDeviceAddresses)
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe between the null
            // check and the call from making it null.
            var handler = _addressInfoChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmSystemTag, protocolId, changedDeviceAddresses);
            }
        }

        protected void InvokeNetworkDataInfoChanged(Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            var handler = _networkDataInfoChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmSystemTag, protocolId, changedNetworkDataItems);
            }
        }

        /// <summary>
        /// The key is "AddressInfo-" plus the GUID in hyphenated "D" form; TryLoadAddressInfos
        /// loads with the same pattern, so both must stay in step.
        /// </summary>
        protected void SaveAddressInfo(AddressInfo addressInfo, bool openTransaction)
        {
            var key = string.Format(CultureInfo.InvariantCulture, "AddressInfo-{0}", addressInfo.ProtocolId.ToString("D"));
            Utils.PersistHelper.SavePersistentObject(_deviceModel.DtmComponent.Dataset, key, addressInfo, openTransaction);
        }

        protected void SaveNetworkDataInfo(NetworkDataInfo networkDataInfo, bool openTransaction)
        {
            var key = string.Format(CultureInfo.InvariantCulture, "NetworkDataInfo-{0}", networkDataInfo.ProtocolId.ToString("D"));
            Utils.PersistHelper.SavePersistentObject(_deviceModel.DtmComponent.Dataset, key, networkDataInfo, openTransaction);
        }

        /// <summary>
        /// Writes only if StartTransaction comes back locked, otherwise nothing is saved and no
        /// error is raised; each item is saved with openTransaction false because this method's
        /// transaction is already open.
        /// </summary>
        protected void SaveActiveProtocols(IEnumerable<BusCategory> busCategories)
        {
            if (_deviceModel.DtmComponent.Dataset.StartTransaction().IsLocked)
            {
                try
                {
                    foreach (var bus in busCategories)
                    {
                        var busId= string.Format(CultureInfo.InvariantCulture, "ActiveProtocol-{0}", bus.ProtocolId.ToString("D"));

                        Utils.PersistHelper.SavePersistentObject(_deviceModel.DtmComponent.Dataset, busId, bus, false);

                    }
                }
                finally
                {
                    // Closing in finally keeps the transaction from staying open when a save
                    // throws.
                    _deviceModel.DtmComponent.Dataset.CloseTransaction(true);
                }
            }
        }

        /// <summary>
        /// Saves every address record inside a single transaction, on the same locked-transaction
        /// rule as SaveActiveProtocols.
        /// </summary>
        private void SaveAddressInfos()
        {
            if (_addressInfos == null) return;

            if (_deviceModel.DtmComponent.Dataset.StartTransaction().IsLocked)
            {
                try
                {
                    foreach (var keyValuePair in _addressInfos)
                    {
                        SaveAddressInfo(keyValuePair.Value, false);
                    }
                }
                finally
                {
                    _deviceModel.DtmComponent.Dataset.CloseTransaction(true);
                }
            }
        }

        private void SaveNetworkDataInfos()
        {
            if (_networkDataInfos == null) return;

            if (_deviceModel.DtmComponent.Dataset.StartTransaction().IsLocked)
            {
                try
                {
                    foreach (var keyValuePair in _networkDataInfos)
                    {
                        SaveNetworkDataInfo(keyValuePair.Value, false);
                    }
                }
                finally
                {
                    _deviceModel.DtmComponent.Dataset.CloseTransaction(true);
                }
            }
        }

        private void Initialize()
        {
            // In any other dataset state all three fields stay null and are filled later from the
            // subclass defaults.
            if (_deviceModel.DatasetState == DatasetState.Loaded || _deviceModel.DatasetState == DatasetState.LoadedForDevice)
            {
                TryLoadActiveProtocols();
                TryLoadAddressInfos();
                TryLoadNetworkDataInfos();
            }
        }

        private void TryLoadActiveProtocols()
        {
            // Clearing first keeps a repeat load from adding entries twice.
            if (_activeprotocols!= null)
            {
                _activeprotocols.Clear();
            }

            var persistentObjects = Utils.PersistHelper.LoadPersistentObjects<BusCategory>(
                _deviceModel, "ActiveProtocol-{0}");
            foreach (var keyValuePair in persistentObjects)
            {
                // The list is created only when at least one object was loaded, so an empty
                // dataset leaves the field null.
                if (_activeprotocols == null)
                {
                    _activeprotocols = new FdtList<BusCategory>();
                }

                _activeprotocols.Add(keyValuePair.Value);
            }
        }

        private void TryLoadAddressInfos()
        {
            if (_addressInfos!= null)
            {
                _addressInfos.Clear();
            }

            var persistentObjects = Utils.PersistHelper.LoadPersistentObjects<AddressInfo>(
                _deviceModel, "AddressInfo-{0}");
            foreach (var keyValuePair in persistentObjects)
            {
                if (_addressInfos == null)
                {
                    _addressInfos = new Dictionary<Guid, AddressInfo>();
                }

                // Dictionary.Add throws if the loader yields the same key twice.
                _addressInfos.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        private void TryLoadNetworkDataInfos()
        {
            if (_networkDataInfos != null)
            {
                _networkDataInfos.Clear();
            }

            var persistentObjects = Utils.PersistHelper.LoadPersistentObjects<NetworkDataInfo>(
                _deviceModel, "NetworkDataInfo-{0}");
            foreach (var keyValuePair in persistentObjects)
            {
                if (_networkDataInfos == null)
                {
                    _networkDataInfos = new Dictionary<Guid, NetworkDataInfo>();
                }

                _networkDataInfos.Add(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// Supplies default records when none were loaded; the caller saves the result immediately.
        /// </summary>
        protected abstract Dictionary<Guid, AddressInfo> InitializeAddressInfo();

        protected abstract Dictionary<Guid, NetworkDataInfo> InitializeNetworkDataInfo();

        /// <summary>
        /// Chooses which protocol's record SetNetworkData searches for the item.
        /// </summary>
        protected abstract Guid GetNetworkDataProtocolId(NetworkData networkData);

        /// <summary>
        /// Searches depth-first: first this level for a NetworkData with the same Id, replacing it
        /// in place if writable; a read-only match stops this level's scan, but nested groups are
        /// still searched. E.g. [Id 3 read-only, group{Id 3 writable}] breaks at index 0, then the
        /// recursion replaces the item inside the group and returns true.
        /// </summary>
        private bool SetNetWorkData(FdtList<NetworkDataItem> networkDataItems, NetworkData changedNetworkData)
        {
            var count = networkDataItems.Count;
            for (var i = 0; i < count; i++)
            {
                var networkData = networkDataItems[i] as NetworkData;
                // Groups and other item kinds cast to null and are skipped here; groups are
                // handled by the recursion below.
                if (networkData == null || networkData.Id != changedNetworkData.Id) continue;

                if (!networkData.IsWritable) break;

                networkDataItems[i] = changedNetworkData;
                return true;
            }

            foreach (var networkDataGroup in networkDataItems.OfType<NetworkDataGroup>())
            {
                if (SetNetWorkData(networkDataGroup.NetworkDataItems, changedNetworkData)) return true;
            }
            return false;
        }
    }
}
