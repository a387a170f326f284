/*
 * Persists device parameters and a modification marker in the instance dataset of the device
 * model's DTM component, and reads them back. Each public operation fetches the dataset afresh
 * from the injected device model and runs on a thread-pool task. Writes are grouped inside one
 * ExecuteTransaction call; reads are not. Parameters are matched by key against the model's
 * CoreDataProperties, whose property type decides how bytes are encoded or decoded. Failures are
 * caught and logged and then reported as false or null rather than thrown, except in
 * ReadDataSetState, which reports true either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Cynorix.Dtm.DataAccess;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Telsarel.Core.DataAccess.CoreDataType;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Implementations;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.DataSources
{
    public class CoreInstanceDataSource : ICoreDataSource
    {
        private static readonly ICoreLogger Logger = LogManager<CoreInstanceDataSource>.GetLogger();
        private readonly ICoreDeviceModel _coreDeviceModel;

        public CoreInstanceDataSource(ICoreDeviceModel coreDeviceModel)
        {
            _coreDeviceModel = coreDeviceModel;
        }

        /// <summary>
        /// Always reports success; this class holds no connection state of its own, so Connect and
        /// Disconnect have nothing to change.
        /// </summary>
        public bool Connect()
        {
            return true;
        }

        public bool Disconnect()
        {
            return true;
        }

        /// <summary>
        /// Stores InstanceData.ModifiedInDtm as a 4-byte int: Connect becomes 1, Download becomes
        /// 2, and any other value stays 0. The container is created with null content when absent,
        /// so the indexed write that follows finds it. Returns false only when an exception escapes
        /// the transaction.
        /// </summary>
        public async Task<bool> WriteInstanceDatasetState()
        {
            return await Task.Run(
                () =>
                {
                    try
                    {
                        var ds = _coreDeviceModel.DtmComponent.Dataset;

                        ds.ExecuteTransaction(() =>
                        {
                            if (!ds.InstanceData.ContainsKey(nameof(ICoreInstanceData.ModifiedInDtm)))
                            {
                                ds.InstanceData.Add(nameof(ICoreInstanceData.ModifiedInDtm), null);
                            }

                            var mod = 0;
                            switch (_coreDeviceModel.InstanceData.ModifiedInDtm)
                            {
                                case ModificationInDtm.Connect:
                                    mod = 1;
                                    break;
                                case ModificationInDtm.Download:
                                    mod = 2;
                                    break;
                            }

                            // BitConverter uses the machine's byte order, so on a little-endian
                            // host Download (2) is written as 02 00 00 00; no reversal is applied
                            // here, unlike the parameter path in ReadData.
                            var bytes = BitConverter.GetBytes(mod).ToArray();
                            ds.InstanceData[nameof(ICoreInstanceData.ModifiedInDtm)].WriteData(bytes);
                        });

                        return true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error writing to dataset.", ex, nameof(WriteInstanceDatasetState));
                        return false;
                    }
                });
        }

        /// <summary>
        /// Restores ModifiedInDtm from the dataset: 1 maps to Connect, 2 to Download, and any other
        /// stored number to None. When the key is absent, the model value is left unchanged.
        /// Returns true even after a logged error, so callers cannot tell a failed read from a
        /// successful one.
        /// </summary>
        public async Task<bool> ReadDataSetState()
        {
            return await Task.Run(
                () =>
                {
                    try
                    {
                        var ds = _coreDeviceModel.DtmComponent.Dataset;

                        if (ds.InstanceData.ContainsKey(nameof(ICoreInstanceData.ModifiedInDtm)))
                        {
                            var data = ds.InstanceData[nameof(ICoreInstanceData.ModifiedInDtm)].ReadData().ToArray();
                            // The stored bytes go to ConvertToType in the order they were read,
                            // matching the unreversed BitConverter bytes written by
                            // WriteInstanceDatasetState.
                            var mod = (int)data.ConvertToType(typeof(int));

                            // Setting the result needs the concrete CoreInstanceData type; if the
                            // model holds another ICoreInstanceData implementation, the cast
                            // throws and the error is only logged.
                            var modState = ModificationInDtm.None;
                            switch (mod)
                            {
                                case 1:
                                    modState = ModificationInDtm.Connect;
                                    break;
                                case 2:
                                    modState = ModificationInDtm.Download;
                                    break;
                            }

                            ((CoreInstanceData)_coreDeviceModel.InstanceData).ModifiedInDtm = modState;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error reading from dataset.", ex, nameof(ReadDataSetState));
                    }

                    return true;
                });
        }

        /// <summary>
        /// Returns a map from each requested parameter key to its stored value as text. Keys
        /// without a dataset container are left out silently, so the map may have fewer entries
        /// than were requested. Any exception yields null rather than a partial map, for example a
        /// key with no entry in CoreDataProperties (First throws) or the same key requested twice
        /// (Add throws).
        /// </summary>
        public async Task<Dictionary<string, string>> ReadData(ICoreParameterDataIdValue parameterData)
        {
            var responseData = new Dictionary<string, string>();

            var data = _coreDeviceModel.CoreData;

            return await Task.Run(
                () =>
                {
                    try
                    {
                        var ds = _coreDeviceModel.DtmComponent.Dataset;

                        foreach (var parameter in parameterData.ParameterDetails)
                        {
                            var kvp = data.CoreDataProperties.First(p => p.Key == parameter.Key);

                            if (!ds.InstanceData.ContainsKey(kvp.Key))
                                continue;

                            // Non-string values are byte-reversed before conversion, while strings
                            // are decoded in stored order; for example, stored bytes 00 00 00 05
                            // reach ConvertToType as 05 00 00 00.
                            var readBytes = (kvp.Value.Property.PropertyType == typeof(string))
                                ? ds.InstanceData[kvp.Key].ReadData().ToArray()
                                : ds.InstanceData[kvp.Key].ReadData().Reverse().ToArray();

                            var paraValue = readBytes.ConvertToType(kvp.Value.Property.PropertyType);
                            responseData.Add(parameter.Key, paraValue.ToString());
                        }

                        return responseData;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error reading from dataset.", ex, nameof(ReadData));
                        return null;
                    }
                });
        }

        /// <summary>
        /// Writes every requested parameter into its dataset container inside one transaction.
        /// Items whose data item name starts with "special:" are skipped. Returns false and logs
        /// when any step throws, for instance when a key has no entry in CoreDataProperties.
        /// </summary>
        public async Task<bool> WriteData(ICoreParameterDataIdValue parameterData)
        {
            var data = _coreDeviceModel.CoreData;

            return await Task.Run(
                () =>
                {
                    try
                    {
                        var ds = _coreDeviceModel.DtmComponent.Dataset;

                        ds.ExecuteTransaction(() =>
                        {
                            foreach (var parameter in parameterData.ParameterDetails)
                            {
                                // read corresponding data item from the data model
                                var kvp = data.CoreDataProperties.First(p => p.Key == parameter.Key);

                                // don't write data item to dataset, if it contains a special directive (defined by "special:")
                                if (kvp.Value.DataItem.Name.StartsWith("special:"))
                                    continue;

                                // get name of data item
                                var containerKey = kvp.Key;

                                // The container must exist before the indexer below is used, so a
                                // missing one is first added with null content.
                                if (!ds.InstanceData.ContainsKey(containerKey))
                                {
                                    ds.InstanceData.Add(containerKey, null);
                                }

                                // prepare byte array of data item to be written
                                var writeBytes = (kvp.Value.Property.PropertyType == typeof(string))
                                    ? Encoding.ASCII.GetBytes(parameter.Value ?? string.Empty)
                                    : Utilities.ConvertToByteArray(parameter.Value, kvp.Value.Property.PropertyType).ToArray();

                                // Strings are stored as ASCII, where characters outside ASCII
                                // become '?' and a null value is written as zero bytes. Other
                                // types go through Utilities.ConvertToByteArray with the property
                                // type, and ReadData reverses those bytes when reading them back.
                                ds.InstanceData[containerKey].WriteData(writeBytes);
                            }
                        });

                        return true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Error writing to dataset.", ex, nameof(WriteData));
                        return false;
                    }
                });
        }
    }
}
