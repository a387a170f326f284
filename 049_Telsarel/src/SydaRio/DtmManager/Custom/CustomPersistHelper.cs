/*
 * Stores and reads byte blobs under string keys in a dataset's instance data, and converts objects
 * to and from those blobs. An object blob is the known-type list written with BinaryFormatter,
 * followed directly by the object's DataContract XML in the same stream. Reading consumes the list
 * first through KnownTypesBinder, then passes the rest of the stream to a DataContractSerializer
 * built from that list. LoadPersistentObjects repeats the load once per active bus category, keyed
 * by protocol id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Fdt.Frame.Storage;
using SydaRio.DtmManager.Custom;

namespace SydaRio.DtmManager.Custom
{
    using System.Globalization;

    using SydaRio.DtmManager.FdtIntegration;

    /// <summary>
    /// Saves or loads persistent objects.
    /// </summary>
    public static class CustomPersistHelper
    {
        internal static IDictionary<Guid, T> LoadPersistentObjects<T>(
            DeviceModelBase deviceModel, string format) where T : class
        {
            // Only the bus categories of the currently active device type are consulted.
            var runTimeInfo = deviceModel.DtmComponent.RuntimeInformation;
            var busCategories = runTimeInfo.GetDeviceType(runTimeInfo.ActiveDeviceType).BusCategories;

            var result = new Dictionary<Guid, T>();

            foreach (BusCategory busCategory in busCategories)
            {
                if (busCategory.CommunicationType == BusCategory.CategoryType.Active)
                {
                    // The protocol id is formatted with "D" (hyphenated hex without braces) and
                    // placed into the caller's format at {0}; a format without {0} gives the same
                    // key for every category.
                    var key = string.Format(
                        CultureInfo.InvariantCulture, format, busCategory.ProtocolId.ToString("D"));
                    var persistentObject =
                        LoadPersistentObject<T>(deviceModel.DtmComponent.Dataset, key);

                    // Categories with nothing stored are left out of the result, and
                    // Dictionary.Add throws if two active categories share a protocol id.
                    if (persistentObject != null)
                    {
                        result.Add(busCategory.ProtocolId, persistentObject);
                    }
                }
            }

            return result;
        }

        internal static void SavePersistentObject<T>(IDataset dataset, string key, T targetObject, bool openTransaction)
            where T : class
        {
            // A null object becomes null data, which is passed on to SavePersistentData unchanged.
            var data = ConvertPersistentObjectToStreamBytes(targetObject);
            SavePersistentData(dataset, key, data, openTransaction);
        }

        internal static T LoadPersistentObject<T>(IDataset dataset, string key)
            where T : class
        {
            return ConvertStreamBytesToPersistentObject<T>(LoadPersistentData(dataset, key));
        }

        internal static byte[] LoadPersistentData(IDataset dataset, string key)
        {
            byte[] data = null;
            IDataSubset dataSubset;

            // Returns null when the key has no entry, which callers treat as nothing stored.
            if (dataset.InstanceData.TryGetValue(key, out dataSubset))
            {
                data = dataSubset.ReadData();
            }

            return data;
        }

        internal static void SavePersistentData(
            IDataset dataset, string key, byte[] data, bool openTransaction)
        {
            // Without a transaction the write proceeds as if the lock were held; with one,
            // StartTransaction decides, and if it does not lock, nothing is written and no error
            // is raised.
            var lockResult = new LockResult(true);

            if (openTransaction)
            {
                lockResult = dataset.StartTransaction();
            }

            if (lockResult.IsLocked)
            {
                try
                {
                    var dataSubsetDictionary = dataset.InstanceData;
                    IDataSubset dataSubset;
                    // An existing entry is overwritten in place; otherwise a new one is added
                    // under the key.
                    if (dataSubsetDictionary.TryGetValue(key, out dataSubset))
                    {
                        dataSubset.WriteData(data);
                    }
                    else
                    {
                        dataSubsetDictionary.Add(key, data);
                    }
                }
                finally
                {
                    if (openTransaction)
                    {
                        // The transaction is closed only when this method opened it, and it is
                        // closed even if the write throws.
                        dataset.CloseTransaction(true);
                    }
                }
            }
        }

        private static byte[] ConvertPersistentObjectToStreamBytes<T>(T targetObject) where T : class
        {
            if (targetObject == null)
            {
                return null;
            }

            using (var writeMemoryStream = new MemoryStream())
            {
                var knownTypes = CustomKnownTypesAnalyzer.GetKnownTypes(targetObject);
                var serializer = new DataContractSerializer(targetObject.GetType(), knownTypes);
                var formatter = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple };
                // Order matters: the list must come before the XML, because the reader
                // deserializes the list first from the same stream.
                formatter.Serialize(writeMemoryStream, knownTypes);
                serializer.WriteObject(writeMemoryStream, targetObject);

                return writeMemoryStream.ToArray();
            }
        }

        private static T ConvertStreamBytesToPersistentObject<T>(byte[] data) where T : class
        {
            if (data == null)
            {
                return null;
            }

            using (var readMemoryStream = new MemoryStream(data))
            {
                var formatter = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple, Binder = new KnownTypesBinder() };
                // The binder lets through only type descriptions, so any other content in the
                // leading list makes this throw; afterwards the stream is positioned at the XML
                // that follows.
                var knownTypes = (IEnumerable<Type>)formatter.Deserialize(readMemoryStream);
                // The root type is T, not the runtime type the writer used, and the known types
                // let subtypes inside the graph resolve.
                var serializer = new DataContractSerializer(typeof(T), knownTypes);
                return (T)serializer.ReadObject(readMemoryStream);
            }
        }
    }
}
