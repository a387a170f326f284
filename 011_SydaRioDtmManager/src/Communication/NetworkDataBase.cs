namespace SydaRio.DtmManager.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using Fdt;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.Network;
    using Fdt.Frame.Storage;
    using SydaRio.DtmManager.FdtIntegration;

    /// <summary>
    /// Implements the network base class.
    /// </summary>
    public abstract class NetworkDataBase : INetworkData
    {
        /// <summary>
        /// Serializes subscribe and unsubscribe on both events; raising reads the backing delegate
        /// without taking this lock.
        /// </summary>
        private readonly object _eventLock = new object();
        private readonly DeviceModelBase _deviceModel;
        /// <summary>
        /// Stays null until first use or until Initialize finds persisted entries; GetAddressInfo
        /// and SetAddressInfo then fill it from InitializeAddressInfo.
        /// </summary>
        private Dictionary<Guid, AddressInfo> _addressInfos;
        /// <summary>
        /// Stays null until a caller assigns it or TryLoadActiveProtocols finds at least one
        /// persisted protocol; an empty dataset leaves it null.
        /// </summary>
        private FdtList<BusCategory> _activeprotocols = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkDataBase" /> class.
        /// </summary>
        /// <param name="deviceModel">The device model.</param>
        protected NetworkDataBase(DeviceModelBase deviceModel)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Occurs when the address information is changed.
        /// </summary>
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

        private event AddressInfoChangedEventHandler _addressInfoChanged;

        /// <summary>
        /// Occurs when the network data information is changed.
        /// </summary>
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

        private event NetworkDataInfoChangedEventHandler _networkDataInfoChanged;

        /// <summary>
        /// Gets information about supported communication protocols of the
        /// actual <see cref="IDevice" /> instance including their prerequisites and limitations.
        /// </summary>
        public FdtList<BusCategory> ActiveProtocols
        {
            get { return _activeprotocols; }

            set
            {
                // A null value clears the in-memory list only; entries already persisted in the
                // dataset stay there and come back on the next Initialize.
                _activeprotocols = value;

                if (_activeprotocols != null)
                {
                    // Each protocol is saved under its own key, so protocols dropped from a new
                    // list are not deleted from the dataset.
                    this.SaveActiveProtocols(_activeprotocols);
                }
            }
        }

        /// <summary>
        /// Gets the device model/
        /// </summary>
        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        /// <summary>
        /// Loads the address information by the specified protocol id.
        /// After loading the associated inforation is up-to-date and correct.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <returns>
        /// Name or address of the <see cref="IDevice" /> instance to be connected.
        /// </returns>
        /// <exception cref="System.InvalidOperationException">
        /// The device has been removed from the project.
        /// </exception>
        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            // Lazy fallback when Initialize found nothing persisted; the subclass supplies the
            // defaults.
            if (_addressInfos == null)
            {
                _addressInfos = this.InitializeAddressInfo();
            }

            if (_addressInfos.ContainsKey(protocolId))
            {
                return _addressInfos[protocolId];
            }

            // Unknown protocol ids return null rather than throwing.
            return null;
        }

        /// <summary>
        /// Sets the address information.
        /// </summary>
        /// <param name="deviceAddresses">The device addresses.</param>
        /// <exception cref="System.ArgumentNullException">deviceAddresses</exception>
        /// <exception cref="System.InvalidOperationException">The device has been removed from the project.</exception>
        public void SetAddressInfo(AddressInfo deviceAddresses)
        {
            if (deviceAddresses == null)
            {
                throw new ArgumentNullException("deviceAddresses");
            }

            if (_addressInfos == null)
            {
                _addressInfos = this.InitializeAddressInfo();
            }

            // One entry per protocol id; a second call for the same protocol replaces the first
            // rather than adding.
            if (_addressInfos.ContainsKey(deviceAddresses.ProtocolId))
            {
                _addressInfos[deviceAddresses.ProtocolId] = deviceAddresses;
            }
            else
            {
                _addressInfos.Add(deviceAddresses.ProtocolId, deviceAddresses);
            }

            // Device address ids go into the event in their invariant-culture string form, so
            // listeners see the same text on every locale.
            var changed = new FdtList<IdReference>();
            changed.AddRange(deviceAddresses.DeviceAddresses.Select(deviceAddress =>
            new IdReference(Convert.ToString(deviceAddress.Id, CultureInfo.InvariantCulture))));

            // Persist before raising, so handlers that reload from the dataset see the new value.
            this.SaveChangedAddressInfo(deviceAddresses);
            this.RaiseAddressInfoChanged(deviceAddresses.ProtocolId, changed);
        }

        /// <summary>
        /// Gets the network data information.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <returns>The network data.</returns>
        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return this.GetNetworkDataInfoImpl(protocolId);
        }

        /// <summary>
        /// Sets the network data.
        /// If network data items the container holds exist they will be replaced by those
        /// retrieved from the container, others will be added.
        /// </summary>
        /// <param name="networkData">The  network data.</param>
        /// <exception cref="System.InvalidOperationException"><see cref="IDevice" /> has been removed from the project.</exception>
        public void SetNetworkData(NetworkData networkData)
        {
            this.SetNetworkDataImpl(networkData);
        }

        /// <summary>
        /// Initializes the <see cref="NetworkData"/>.
        /// </summary>
        public virtual void Initialize()
        {
            // Protocols load before addresses; both read their keys from the bus categories of the
            // active device type.
            this.TryLoadActiveProtocols();
            this.TryLoadAddressInfos();
        }

        /// <summary>
        /// Raises the <see cref="AddressInfoChanged" /> event.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <param name="changedDeviceAddresses">The address information that should be changed.</param>
        protected void RaiseAddressInfoChanged(
            Guid protocolId,
            FdtList<IdReference> changedDeviceAddresses)
        {
            // Copies the delegate so a concurrent unsubscribe cannot null it between the check and
            // the call.
            var handler = _addressInfoChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmSystemTag, protocolId, changedDeviceAddresses);
            }
        }

        /// <summary>
        /// Raises the <see cref="NetworkDataInfoChanged" /> event.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <param name="changedNetworkDataItems">The changed network data items.</param>
        protected void RaiseNetworkDataInfoChanged(Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            var handler = _networkDataInfoChanged;
            if (handler != null)
            {
                handler(_deviceModel.DtmSystemTag, protocolId, changedNetworkDataItems);
            }
        }

        /// <summary>
        /// Initializes the address information.
        /// </summary>
        /// <returns>The address information.</returns>
        protected abstract Dictionary<Guid, AddressInfo> InitializeAddressInfo();

        /// <summary>
        /// Saves the changed address information.
        /// </summary>
        /// <param name="addressInfo">The address info that should be saved.</param>
        protected void SaveChangedAddressInfo(AddressInfo addressInfo)
        {
            // The key is the protocol GUID in "D" form, for example
            // "AddressInfo-12345678-1234-1234-1234-123456789abc"; LoadPersistentObjects must build
            // the same string to find it.
            var id = string.Format(
                CultureInfo.InvariantCulture,
                "AddressInfo-{0}",
                addressInfo.ProtocolId.ToString("D"));

            // Subclass address types must be listed here or DataContractSerializer rejects them on
            // write and on read.
            var knownTypes = this.GetDeviceAddressKnownTypes();
            this.PersistObject(id, addressInfo, knownTypes);
        }

        /// <summary>
        /// Gets the network data information.
        /// </summary>
        /// <param name="protocolId">The protocol id.</param>
        /// <returns>The <see cref="NetworkData" />.</returns>
        protected abstract NetworkDataInfo GetNetworkDataInfoImpl(Guid protocolId);

        /// <summary>
        /// Sets the network data.
        /// </summary>
        /// <param name="networkData">The network data.</param>
        protected abstract void SetNetworkDataImpl(NetworkData networkData);

        /// <summary>
        /// Gets the device address know types.
        /// It will used by <see cref="DataContractSerializer" />.
        /// </summary>
        /// <returns>The known types.</returns>
        protected abstract IEnumerable<Type> GetDeviceAddressKnownTypes();

        /// <summary>
        /// Saves the active protocols.
        /// </summary>
        /// <param name="busCategories">The bus categories.</param>
        protected void SaveActiveProtocols(IEnumerable<BusCategory> busCategories)
        {
            foreach (var busCategory in busCategories)
            {
                // Same key scheme as address info, with the "ActiveProtocol-" prefix.
                var id = string.Format(
                    CultureInfo.InvariantCulture,
                    "ActiveProtocol-{0}",
                    busCategory.ProtocolId.ToString("D"));

                this.PersistObject(id, busCategory, null);
            }
        }

        /// <summary>
        /// Persists the object by the specified key, knownTypes to the data set.
        /// </summary>
        /// <typeparam name="T">The type of the target object.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="targetObject">The target object.</param>
        /// <param name="knownTypes">The known types.</param>
        protected void PersistObject<T>(string key, T targetObject, IEnumerable<Type> knownTypes)
            where T : class
        {
            // The dataset is fetched before the null check, so a missing component fails even when
            // there is nothing to save.
            var dataset = _deviceModel.DtmComponent.Dataset;
            if (targetObject == null)
            {
                return;
            }

            // The assembly-qualified runtime type name is stored as the descriptor next to the
            // bytes.
            var stringType = targetObject.GetType().AssemblyQualifiedName;
            var serializer = new DataContractSerializer(
                                 targetObject.GetType(),
                                 knownTypes);

            byte[] dataContent;

            using (var memStream = new MemoryStream())
            {
                serializer.WriteObject(memStream, targetObject);
                dataContent = memStream.ToArray();
            }

            // Serialization happens outside the transaction to keep the lock short; if the lock is
            // not obtained the save is silently skipped.
            if (dataset.StartTransaction().IsLocked)
            {
                // An existing key is overwritten in place, keeping one record per key.
                if (dataset.InstanceData.ContainsKey(key))
                {
                    IDataSubset instanceData = dataset.InstanceData[key];
                    instanceData.WriteData(dataContent);
                    instanceData.Descriptor = stringType;
                }
                else
                {
                    dataset.InstanceData.Add(key, dataContent, stringType);
                }

                // True commits the write.
                dataset.CloseTransaction(true);
            }
        }

        /// <summary>
        /// Tries the load active protocols from the data set.
        /// </summary>
        protected void TryLoadActiveProtocols()
        {
            var busCategories = this.LoadPersistentObjects<BusCategory>("ActiveProtocol-{0}", null);

            foreach (var busCategory in busCategories)
            {
                if (_activeprotocols == null)
                {
                    _activeprotocols = new FdtList<BusCategory>();
                }

                _activeprotocols.Add(busCategory);
            }
        }

        /// <summary>
        /// Tries the load address infos from the data set.
        /// </summary>
        protected void TryLoadAddressInfos()
        {
            var knownTypes = this.GetDeviceAddressKnownTypes();
            var addressInfos = this.LoadPersistentObjects<AddressInfo>("AddressInfo-{0}", knownTypes);

            foreach (var addressInfo in addressInfos)
            {
                if (_addressInfos == null)
                {
                    _addressInfos = new Dictionary<Guid, AddressInfo>();
                }

                // Add throws on a duplicate protocol id; keys are unique per bus category, so a
                // duplicate would need the device type to list the same protocol twice.
                _addressInfos.Add(addressInfo.ProtocolId, addressInfo);
            }
        }

        /// <summary>
        /// Only protocols of the active device type are probed, so records saved under other device
        /// types are ignored.
        /// </summary>
        private IEnumerable<T> LoadPersistentObjects<T>(string format, IEnumerable<Type> knownTypes) where T : class
        {
            var dtmRuntimeInformation = _deviceModel.DtmComponent.RuntimeInformation;

            var busCategories = dtmRuntimeInformation.GetDeviceType(dtmRuntimeInformation.ActiveDeviceType).BusCategories;

            var persistentList = new List<T>();
            // Copied once so every key reuses the same known-type list.
            var typeList = knownTypes != null ? new List<Type>(knownTypes) : null;

            foreach (var busCategory in busCategories)
            {
                var id = string.Format(
                                CultureInfo.InvariantCulture,
                                format,
                                busCategory.ProtocolId.ToString("D"));

                // A missing key yields null, so absent protocols are skipped, not failed.
                var persistentObject = this.LoadPersistentObject<T>(id, typeList);

                if (persistentObject != null)
                {
                    // Add to the result list.
                    persistentList.Add(persistentObject);
                }
            }

            return persistentList;
        }

        // Loads the object from the data set intance.
        /// <summary>
        /// Loads the specified object from the data set by the specified key and known types.
        /// </summary>
        /// <typeparam name="T">The type of the target object.</typeparam>
        /// <param name="key">The key.</param>
        /// <param name="knownTypes">The known types.</param>
        /// <returns>The object of type <see cref="T" />.</returns>
        private T LoadPersistentObject<T>(string key, IEnumerable<Type> knownTypes) where T : class
        {
            T result = null;
            var dataset = _deviceModel.DtmComponent.Dataset;
            // When the lock is not obtained the method returns null, the same as a missing key.
            if (dataset.StartTransaction().IsLocked)
            {
                if (!dataset.InstanceData.ContainsKey(key))
                {
                    // False closes without committing; reads never change the dataset.
                    dataset.CloseTransaction(false);
                    return default(T);
                }

                var serializedData = dataset.InstanceData[key].ReadData();
                // The transaction is closed before deserializing, so a corrupt record throws
                // outside the lock.
                dataset.CloseTransaction(false);

                var serializer = knownTypes != null ? new DataContractSerializer(typeof(T), knownTypes) : new DataContractSerializer(typeof(T));
                using (var memStream = new MemoryStream(serializedData))
                {
                    result = (T)serializer.ReadObject(memStream);
                }
            }

            return result;
        }
    }
}
