/*
 * Stores objects as byte blobs under string keys in a dataset's instance data, and loads them
 * back. An object is saved as a binary-formatted list of its known types followed by its
 * DataContract XML, in one stream. Loading reads the two parts in the same order and checks the
 * binary part's types with a binder. LoadPersistentObjects repeats the load for each primitive bus
 * category, with one key per protocol.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using Cynorix.Dtm.CommonComponent.Contract;
using Fdt.Frame.Storage;

using SydaRio.DtmManager.FdtIntegration;
namespace SydaRio.DtmManager.Utils {

  internal static class PersistHelper {

    /// <summary>
    /// The key comes from format with the protocol id as a hyphenated Guid; for example, "Obj_{0}"
    /// becomes "Obj_" followed by the 36-character id. Categories with no stored data are left out
    /// of the result, and a repeated protocol id would make Add throw.
    /// </summary>
    internal static IDictionary<Guid, T> LoadPersistentObjects<T>(DeviceModelBase deviceModel, string format) where T : class {
      IDtmRuntimeInformation runtimeInformation = deviceModel.DtmComponent.RuntimeInformation;
      IEnumerable<Fdt.BusCategory> busCategories = runtimeInformation.GetDeviceType( runtimeInformation.ActiveDeviceType).BusCategories;
      Dictionary<Guid, T> persistentObjectsByProtocol = new Dictionary<Guid, T>();
      foreach (Fdt.BusCategory busCategory in busCategories) {
        if (busCategory.CommunicationType == Fdt.BusCategory.CategoryType.PRIMITIVE) {
          string key = string.Format(CultureInfo.InvariantCulture, format, busCategory.ProtocolId.ToString("D"));
          T persistentObject = LoadPersistentObject<T>(deviceModel.DtmComponent.Dataset, key);
          if (persistentObject != null) {
            persistentObjectsByProtocol.Add(busCategory.ProtocolId, persistentObject);
          }
        }
      }
      return persistentObjectsByProtocol;
    }

    internal static void SavePersistentObject<T>(IDataset dataset, string key, T targetObject,  bool openTransaction)  where T : class  {
      byte[] dataToWrite = ConvertPersistentObjectToStreamBytes<T>(targetObject);
      SavePersistentData(dataset, key, dataToWrite, openTransaction);
    }

    internal static T LoadPersistentObject<T>(IDataset dataset, string key) where T : class  {
      byte[] loadedData = LoadPersistentData(dataset, key);
      return ConvertStreamBytesToPersistentObject<T>(loadedData);
    }

    /// <summary>
    /// Returns null when the key is absent, which LoadPersistentObject turns into a null result.
    /// </summary>
    internal static byte[] LoadPersistentData(IDataset dataset, string key) {
      byte[] loadedData = null;
      IDataSubset dataSubset;
      if (dataset.InstanceData.TryGetValue(key, out dataSubset)) {
        loadedData = dataSubset.ReadData();
      }
      return loadedData;
    }

    /// <summary>
    /// With openTransaction false, the lock counts as already held and the write happens directly.
    /// With it true, nothing is written if the lock can't be taken, and the transaction is closed
    /// in finally even if the write throws.
    /// </summary>
    internal static void SavePersistentData(IDataset dataset, string key, byte[] data, bool openTransaction) {
      LockResult result = new LockResult(true);
      if (openTransaction) {
        result = dataset.StartTransaction();
      }
      if (result.IsLocked) {
        try {
          IDataSubsetDictionary dataSubsets = dataset.InstanceData;
          IDataSubset dataSubset;
          // An existing subset is overwritten in place; otherwise a new one is added under the
          // key.
          if (dataSubsets.TryGetValue(key, out dataSubset)) {
            dataSubset.WriteData(data);
          }
          else {
            dataSubsets.Add(key, data);
          }
        }
        finally {
          if (openTransaction) {
            dataset.CloseTransaction(true);
          }
        }
      }
    }
    /// <summary>
    /// A null object gives null bytes rather than an empty stream.
    /// </summary>
    private static byte[] ConvertPersistentObjectToStreamBytes<T>(T targetObject) where T : class {
      if (targetObject == null) {
        return null;
      }

      byte[] loadedStreamBytes;
      using (var stream = new MemoryStream()) {
        DataContractSerializer serializer;
        IEnumerable<Type> knownTypes = KnownTypesAnalyzer.GetKnownTypes(targetObject);
        serializer = new DataContractSerializer(targetObject.GetType(), knownTypes);
        // The known types are written first with simple assembly names, so the reader can rebuild
        // the serializer before reading the XML that follows in the same stream.
        var binaryFormatter = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple };
        binaryFormatter.Serialize(stream, knownTypes);

        serializer.WriteObject(stream, targetObject);
        loadedStreamBytes = stream.ToArray();
      }
      return loadedStreamBytes;
    }
    
    /// <summary>
    /// The stream must be read in the same order it was written: the binary known-type list first,
    /// then the XML from the same position.
    /// </summary>
    private static T ConvertStreamBytesToPersistentObject<T>(byte[] data) where T : class  {
      if (data == null) {
        return default(T);
      }
      T loadedObject;
      using (var stream = new MemoryStream(data)) {
        var binaryFormatter = new BinaryFormatter { AssemblyFormat = FormatterAssemblyStyle.Simple, Binder = new KnownTypesBinder() };
        IEnumerable<Type> knownTypes = (IEnumerable<Type>)binaryFormatter.Deserialize(stream);

        // T is the root type here, and the stored known types allow derived member values to be
        // read.
        DataContractSerializer serializer = new DataContractSerializer(typeof(T), knownTypes);
        loadedObject = (T)serializer.ReadObject(stream);
      }
      return loadedObject;
    }

    /// <summary>
    /// Restricts the binary part of the persisted data to the list of known types.
    /// </summary>
    private sealed class KnownTypesBinder : SerializationBinder {
      /// <summary>
      /// Only type names needed to rebuild a list of Type objects are accepted.
      /// </summary>
      private static readonly string[] AllowedTypeNames = {
        "System.UnitySerializationHolder", "System.Type", "System.RuntimeType", "System.Type[]", "System.RuntimeType[]"
      };

      /// <summary>
      /// Any type outside mscorlib or not in the list stops deserialization with a
      /// SerializationException.
      /// </summary>
      public override Type BindToType(string assemblyName, string typeName) {
        if (assemblyName == null || !assemblyName.StartsWith("mscorlib", StringComparison.Ordinal) ||
            Array.IndexOf(AllowedTypeNames, typeName) < 0) {
          throw new SerializationException(string.Format(CultureInfo.InvariantCulture, "Unexpected type '{0}' in persisted data.", typeName));
        }
        // Returning null lets the formatter resolve the accepted type by its normal rules.
        return null;
      }
    }
  }
}
