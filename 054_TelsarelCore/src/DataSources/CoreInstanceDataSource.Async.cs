/*
 * Stores and restores a device model's parameter values and state in the instance dataset of its
 * DTM component, where each item sits under a string key. Every read and write runs its dataset
 * work on a thread-pool task via Task.Run. Writes run inside ExecuteTransaction and add any
 * missing key with a null value before calling WriteData on it. Parameter values move as byte
 * arrays, the modification state as an int code, and protocol, address and child lists as
 * DataContractSerializer output. Inside the tasks, failures are logged and turned into return
 * values instead of being thrown.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Network;
using Fdt.Frame.Storage;
using Telsarel.Core.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.DataSources
{
    /// <inheritdoc cref="ICoreDataSource"/>
    public class CoreInstanceDataSource : ICoreDataSource
    {
        /// <summary>
        /// Shared by all instances; every catch block in this class writes its error here.
        /// </summary>
        private static readonly ICoreLogger Logger =
            LogManager<CoreInstanceDataSource>.GetLogger();

        /// <summary>
        /// The DTM model.
        /// </summary>
        private readonly ICoreDeviceModel _coreDeviceModel;

        /// <summary>
        /// Creates a new instance of the <see cref="CoreInstanceDataSource"/>.
        /// </summary>
        /// <param name="coreDeviceModel">The DTM model should be of type <see cref="ICoreDeviceModel"/>.</param>
        public CoreInstanceDataSource(ICoreDeviceModel coreDeviceModel)
        {
            // Stored without a null check. ReadData and WriteData read CoreData before entering
            // their try blocks, so a null model makes those two throw to the caller instead of
            // returning a failure value.
            _coreDeviceModel = coreDeviceModel;
        }

        /// <inheritdoc />
        public bool Connect()
        {
            // Nothing is opened here; each other method reaches the dataset through the model when
            // it is called.
            return true;
        }

        /// <inheritdoc />
        public bool Disconnect()
        {
            // Nothing is released here, matching Connect.
            return true;
        }

        /// <inheritdoc />
        public async Task<Dictionary<string, string>> ReadData(ICoreParameterDataIdValue parameterData)
        {
            // Filled inside the task and returned as the result; on any exception null is returned
            // instead, so values read before the failure are dropped.
            Dictionary<string, string> responseData = new Dictionary<string, string>();

            // Read outside Task.Run and outside the try block, so an exception here reaches the
            // caller instead of being logged.
            var coreParameterData = _coreDeviceModel.CoreData;

            var result = await Task.Run(() =>
            {
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;
                    foreach (var parameter in parameterData.ParameterDetails)
                    {
                        // First throws when no property has this key; the catch below then makes
                        // the whole read return null.
                        var data = coreParameterData.CoreDataProperties.First(p => p.Key == parameter.Key);

                        // Keys missing from the dataset are skipped silently, so the result can
                        // hold fewer entries than were requested.
                        if (dataset.InstanceData.ContainsKey(data.Key))
                        {
                            var dataBytes = dataset.InstanceData[data.Key].ReadData();

                            // String values keep their byte order and fall back to an empty array
                            // when ReadData gives null. Other types are reversed before
                            // conversion: stored bytes 01 00 00 00 become 00 00 00 01. A null
                            // array for a non-string type makes Reverse throw, which also ends in
                            // null.
                            var arrangedDataBytes = data.Value.Property.PropertyType == typeof(string)
                                ? dataBytes != null
                                    ? dataBytes.ToArray()
                                    : Encoding.ASCII.GetBytes(string.Empty).ToArray()
                                : dataBytes.Reverse().ToArray();

                            // The value is then added under the requested key. Add throws if the
                            // same key occurs twice in ParameterDetails, and that ends in a null
                            // result too.
                            var value = arrangedDataBytes.ConvertToType(data.Value.Property.PropertyType);
                            
                            // got value from Fw
                            responseData.Add(parameter.Key, value.ToString());
                        }
                    }

                    return responseData;
                }
                catch (Exception e)
                {
                    Logger.Error("Error reading from dataset.", e);
                    // Null, not an empty dictionary, marks a failed read.
                    return null;
                }
            });
            return result;
        }

        /// <inheritdoc />
        public async Task<bool> WriteData(ICoreParameterDataIdValue parameterData)
        {
            // Read outside the task and the try block, as in ReadData, so a failure here is thrown
            // rather than reported as false.
            var coreParameterData = _coreDeviceModel.CoreData;
            var result = await Task.Run(() =>
            {
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;

                    // All parameters are written inside one transaction; an exception for any of
                    // them leaves ExecuteTransaction, is caught below, and makes the method return
                    // false.
                    dataset.ExecuteTransaction(() =>
                    {
                        foreach (var parameter in parameterData.ParameterDetails)
                        {
                            // An unknown key throws here and fails the whole write.
                            var data = coreParameterData.CoreDataProperties.First(p => p.Key == parameter.Key);

                            // Special IDs such as the IEC path are not stored in the dataset.
                            if (!data.Value.DataItem.Name.StartsWith("special:"))
                            {
                                // Makes sure the key exists before the indexer lookup that
                                // WriteData is called through.
                                if (!dataset.InstanceData.ContainsKey(data.Key))
                                {
                                    dataset.InstanceData.Add(data.Key, null);
                                }


                                // Strings become ASCII bytes, with a null value written as an
                                // empty array; other types go through
                                // Utilities.ConvertToByteArray. No reversal is done here, so a
                                // value only reads back unchanged if that conversion produces the
                                // byte order that ReadData reverses.
                                var dataBytes = data.Value.Property.PropertyType == typeof(string)
                                    ? Encoding.ASCII.GetBytes(parameter.Value ?? string.Empty)
                                    : Utilities
                                        .ConvertToByteArray(parameter.Value, data.Value.Property.PropertyType)
                                        .ToArray();

                                dataset.InstanceData[data.Key].WriteData(dataBytes);
                            }
                        }
                    });

                    // True only when the whole transaction finished without an exception.
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error("Error writing to dataset.", e);
                    return false;
                }
            });
            return result;
        }

        /// <inheritdoc />
        public async Task<bool> ReadDataSetState()
        {
            var data = await Task.Run(() =>
            {
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;

                    // When the key is absent, the model's current state is left as it is.
                    if (dataset.InstanceData.ContainsKey("ModifiedInDtm"))
                    {
                        var dataBytes = dataset.InstanceData["ModifiedInDtm"].ReadData().ToArray();

                        // The int is decoded with ConvertToType and no byte reversal, unlike
                        // parameter values in ReadData.
                        var value = (int) dataBytes.ConvertToType(typeof(int));

                        // Mapping: 1 gives PendingModification, 2 gives Modified, and 0 or any
                        // other number gives NotModified. The model's InstanceData must be a
                        // CoreInstanceData, or the cast throws and is logged.
                        ModificationInDtm modification = ModificationInDtm.NotModified;
                        if (value == 1)
                            modification = ModificationInDtm.PendingModification;
                        else if (value == 2)
                            modification = ModificationInDtm.Modified;

                        ((CoreInstanceData)_coreDeviceModel.InstanceData).ModifiedInDtm =
                            modification;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Error reading from dataset.", e);
                }

                // True is returned even after a logged error, so the result does not report
                // whether the state was read.
                return true;
            });
            return data;
        }

        /// <inheritdoc />
        public async Task<bool> WriteInstanceDatasetState()
        {
            var result = await Task.Run(() =>
            {
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;
                    dataset.ExecuteTransaction(() =>
                    {
                        if (!dataset.InstanceData.ContainsKey("ModifiedInDtm"))
                        {
                            dataset.InstanceData.Add("ModifiedInDtm", null);
                        }

                        // Encoding mirrors ReadDataSetState: PendingModification is 1, Modified is
                        // 2, and every other state is 0.
                        var value = 0;
                        if (_coreDeviceModel.InstanceData.ModifiedInDtm == ModificationInDtm.PendingModification)
                            value = 1;
                        else if (_coreDeviceModel.InstanceData.ModifiedInDtm == ModificationInDtm.Modified)
                            value = 2;

                        // BitConverter uses the machine's byte order; on a little-endian machine
                        // the value 2 is stored as 02 00 00 00.
                        var dataBytes = BitConverter.GetBytes(value).ToArray();
                        dataset.InstanceData["ModifiedInDtm"].WriteData(dataBytes);
                    });
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error("Error writing to dataset.", e);
                    return false;
                }
            });

            return result;
        }

        /// <inheritdoc />
        public async Task<Tuple<FdtList<BusCategory>, IDictionary<Guid, AddressInfo>>> ReadNetworkDataInfo()
        {
            var data = await Task.Run(() =>
            {
                // Both values stay null when the ActiveProtocols key is absent; the address
                // dictionary is only created once a protocol is found.
                FdtList<BusCategory> activeProtocols = null;
                IDictionary<Guid, AddressInfo> addressInfoDic = null;
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;
                    if (dataset.InstanceData.ContainsKey("ActiveProtocols"))
                    {
                        var dataBytes = dataset.InstanceData["ActiveProtocols"].ReadData().ToArray();

                        // Typed from the live model's ActiveProtocols, so the model's network data
                        // must already hold a protocol list before a read.
                        var serializer =
                            new DataContractSerializer(_coreDeviceModel.NetworkData.ActiveProtocols.GetType());

                        activeProtocols = serializer.ReadObject(new MemoryStream(dataBytes)) as FdtList<BusCategory>;
                        if (activeProtocols != null)
                        {
                            foreach (var busCategory in activeProtocols)
                            {
                                using (var stream = new MemoryStream())
                                {
                                    // Each protocol's address data sits under its ProtocolName
                                    // followed by "AddressInfo"; a protocol named X uses the key
                                    // XAddressInfo, matching the keys WriteNetworkDataInfo
                                    // creates.
                                    dataBytes = dataset.InstanceData[busCategory.ProtocolName + "AddressInfo"]
                                        .ReadData()
                                        .ToArray();

                                    // Only DeviceAddresses is taken from the stored object; the
                                    // new AddressInfo keeps the ProtocolId of the bus category. If
                                    // the stored bytes do not give an AddressInfo, the addresses
                                    // become null.
                                    AddressInfo addressInfo =
                                        _coreDeviceModel.NetworkData.GetAddressInfo(busCategory.ProtocolId);
                                    // Known types come from the live model's current
                                    // DeviceAddresses, so stored addresses of other derived types
                                    // cannot be deserialized.
                                    serializer = new DataContractSerializer(
                                        addressInfo.GetType(),
                                        addressInfo.DeviceAddresses.Select(a => a.GetType()));
                                    if (addressInfoDic == null)
                                    {
                                        addressInfoDic = new Dictionary<Guid, AddressInfo>();
                                    }

                                    // Create AddressInfo corresponding to ProtocolId
                                    addressInfoDic[busCategory.ProtocolId] =
                                        new AddressInfo(busCategory.ProtocolId)
                                        {
                                            DeviceAddresses =
                                                (serializer.ReadObject(new MemoryStream(dataBytes)) as AddressInfo)
                                                ?.DeviceAddresses
                                        };
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception partway through still returns what was read so far, for example
                    // a protocol list with only some of its address entries.
                    Logger.Error("Error reading from dataset.", e);
                }

                return new Tuple<FdtList<BusCategory>, IDictionary<Guid, AddressInfo>>(activeProtocols,
                    addressInfoDic);
            });

            return data;
        }

        /// <inheritdoc />
        public async Task<bool> WriteNetworkDataInfo()
        {
            var result = await Task.Run(() =>
            {
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;
                    // The protocol list and then one address entry per protocol are all written
                    // inside a single transaction.
                    dataset.ExecuteTransaction(() =>
                    {
                        if (!dataset.InstanceData.ContainsKey("ActiveProtocols"))
                        {
                            dataset.InstanceData.Add("ActiveProtocols", null);
                        }

                        var serializer =
                            new DataContractSerializer(_coreDeviceModel.NetworkData.ActiveProtocols.GetType());

                        using (var stream = new MemoryStream())
                        {
                            serializer.WriteObject(stream, _coreDeviceModel.NetworkData.ActiveProtocols);
                            dataset.InstanceData["ActiveProtocols"].WriteData(stream.ToArray());
                        }

                        foreach (var busCategory in _coreDeviceModel.NetworkData.ActiveProtocols)
                        {
                            AddressInfo addressInfo = _coreDeviceModel.NetworkData.GetAddressInfo(busCategory.ProtocolId);
                            // Device addresses are serialized as derived types, so their runtime
                            // types are passed as known types for this protocol's serializer.
                            serializer = new DataContractSerializer(addressInfo.GetType(),
                                addressInfo.DeviceAddresses.Select(a => a.GetType()));

                            using (var stream = new MemoryStream())
                            {
                                var key = busCategory.ProtocolName + "AddressInfo";
                                if (!dataset.InstanceData.ContainsKey(key))
                                {
                                    dataset.InstanceData.Add(key, null);
                                }

                                serializer.WriteObject(stream, _coreDeviceModel.NetworkData.GetAddressInfo(busCategory.ProtocolId));
                                dataset.InstanceData[key].WriteData(stream.ToArray());
                            }
                        }
                    });
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error("Error writing to dataset.", e);
                    return false;
                }
            });

            return result;
        }

        /// <inheritdoc />
        public async Task<List<CoreChildDtmInfo>> ReadChildDtmListInfo()
        {
            // Declared outside the task and captured by it; it stays null when the key is absent
            // or the read fails.
            List<CoreChildDtmInfo> childList = null;
            var data = await Task.Run(() =>
            {
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;
                    if (dataset.InstanceData.ContainsKey("ChildList"))
                    {
                        var dataBytes = dataset.InstanceData["ChildList"].ReadData().ToArray();

                        // Typed from the live ChildList; the SubTopology must be a
                        // CoreChildSubTopology, or the cast throws and null is returned.
                        var serializer =
                            new DataContractSerializer(
                                ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList
                                .GetType());
                        // The as-cast gives null when the stored data does not deserialize to a
                        // List<CoreChildDtmInfo>.
                        childList = serializer.ReadObject(new MemoryStream(dataBytes)) as List<CoreChildDtmInfo>;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error("Error reading from dataset.", e);
                }

                return childList;
            });

            return data;
        }

        /// <inheritdoc />
        public async Task<bool> WriteChildDtmListInfo()
        {

            var result = await Task.Run(() =>
            {
                try
                {
                    var dataset = _coreDeviceModel.DtmComponent.Dataset;
                    dataset.ExecuteTransaction(() =>
                    {
                        if (!dataset.InstanceData.ContainsKey("ChildList"))
                        {
                            dataset.InstanceData.Add("ChildList", null);
                        }

                        // Each child's DeviceAddress runtime type is passed as a known type; a
                        // child with a null DeviceAddress throws here and the write returns false.
                        var serializer =
                            new DataContractSerializer(
                                ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList
                                .GetType(),
                                ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList.Select(c =>
                                    c.DeviceAddress.GetType()));

                        using (var stream = new MemoryStream())
                        {
                            serializer.WriteObject(stream,
                                ((CoreChildSubTopology)_coreDeviceModel.ChildCommunicationChannel.SubTopology).ChildList);
                            dataset.InstanceData["ChildList"].WriteData(stream.ToArray());
                        }
                    });
                    // True only when the serialized list was written inside the transaction
                    // without an exception.
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error("Error writing to dataset.", e);
                    return false;
                }
            });

            return result;
        }
    }
}
