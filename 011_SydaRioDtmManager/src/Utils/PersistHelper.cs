using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Fdt.Frame.Storage;

using SydaRio.DtmManager.FdtIntegration;

namespace SydaRio.DtmManager.Utils
{
	/// <summary>
	/// Class with persistment helper functions.
	/// </summary>
	internal static class PersistHelper
	{
		#region Public methods

		/// <summary>
		/// Loads one object for each Ethernet bus category of the active device type, keyed by
		/// ProtocolId. format must hold {0}, which is filled with the protocol id in "D" form,
		/// hyphenated with no braces. Missing entries are left out rather than stored as null. A
		/// ProtocolId seen twice makes Add throw.
		/// </summary>
		internal static IDictionary<Guid, T> LoadPersistentObjects<T>(DeviceModelBase deviceModel, String format) where T : class
		{
			IDtmRuntimeInformation runtimeInformation = deviceModel.DtmComponent.RuntimeInformation;
			IEnumerable<BusCategory> busCategories = runtimeInformation.GetDeviceType(runtimeInformation.ActiveDeviceType).BusCategories;

			Dictionary<Guid, T> protocolAdapterOnlineDialogDatas = new Dictionary<Guid, T>();

			foreach (BusCategory busCategory in busCategories)
			{
				if (busCategory.CommunicationType == BusCategory.CategoryType.Ethernet)
				{
					String key = String.Format(CultureInfo.InvariantCulture, format, busCategory.ProtocolId.ToString("D"));
					T persistentObject = LoadPersistentObject<T>(deviceModel.DtmComponent.Dataset, key);
					if (persistentObject != null)
					{
						protocolAdapterOnlineDialogDatas.Add(busCategory.ProtocolId, persistentObject);
					}
				}
			}

			return protocolAdapterOnlineDialogDatas;
		}

		/// <summary>
		/// Saves the given target object into a physical file.
		/// </summary>
		/// <typeparam name="T">The type.</typeparam>
		/// <param name="dataset">The dataset.</param>
		/// <param name="key">The key.</param>
		/// <param name="targetObject">The object to persist.</param>
		/// <param name="openTransaction">
		/// if set to <c>true</c> transaction around file read/create operation will be opened.
		/// </param>
		internal static void SavePersistentObject<T>(IDataset dataset, String key, T targetObject, Boolean openTransaction) where T : class
		{
			// A null object gives null data, which is still passed on to be written.
			Byte[] data = ConvertPersistentObjectToStreamBytes<T>(targetObject);
			SavePersistentData(dataset, key, data, openTransaction);
		}

		/// <summary>
		/// Loads the physical file into a given object.
		/// </summary>
		/// <typeparam name="T">Type of object.</typeparam>
		/// <param name="dataset">The dataset.</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		internal static T LoadPersistentObject<T>(IDataset dataset, String key) where T : class
		{
			Byte[] data = LoadPersistentData(dataset, key);
			return ConvertStreamBytesToPersistentObject<T>(data);
		}

		/// <summary>
		/// Loads the persistent data.
		/// </summary>
		/// <param name="dataset">The dataset.</param>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		internal static Byte[] LoadPersistentData(IDataset dataset, String key)
		{
			Byte[] data = null;
			IDataSubset subset;
			if (dataset.InstanceData.TryGetValue(key, out subset))
			{
				data = subset.ReadData();
			}

			return data;
		}

		/// <summary>
		/// Saves the persistent data to the file.
		/// </summary>
		/// <param name="dataset">The dataset.</param>
		/// <param name="key">The key.</param>
		/// <param name="data">The data.</param>
		/// <param name="openTransaction">
		/// if set to <c>true</c> transaction for opening/closing a file will be
		/// opened.
		/// </param>
		internal static void SavePersistentData(IDataset dataset, String key, Byte[] data, Boolean openTransaction)
		{
			// Without openTransaction, no transaction is started or closed, and the LockResult
			// built here alone decides whether the write runs.
			LockResult transaction = new LockResult(true);
			if (openTransaction)
			{
				transaction = dataset.StartTransaction();
			}

			// If the lock is not granted, nothing is written and no error is raised.
			if (transaction.IsLocked)
			{
				try
				{
					IDataSubsetDictionary instanceData = dataset.InstanceData;
					IDataSubset subset;
					// An existing entry is overwritten in place; otherwise a new entry is added
					// under the key.
					if (instanceData.TryGetValue(key, out subset))
					{
						subset.WriteData(data);
					}
					else
					{
						instanceData.Add(key, data);
					}
				}
				finally
				{
					// Only a transaction opened here is closed. It is closed in finally, so a
					// failed write still closes it.
					if (openTransaction)
					{
						dataset.CloseTransaction(true);
					}
				}
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Serializes the given object.
		/// </summary>
		/// <typeparam name="T">The type.</typeparam>
		/// <param name="targetObject">The object to serialize.</param>
		/// <returns>Stream containing serialized object.</returns>
		private static Byte[] ConvertPersistentObjectToStreamBytes<T>(T targetObject) where T : class
		{
			if (targetObject == null)
			{
				return null;
			}

			using (MemoryStream outStream = new MemoryStream())
			{
				// The stored bytes are the BinaryFormatter-written known-type array followed
				// directly by the object's DataContract XML. The loader reads them in this order,
				// so changing either part or the order makes stored data unreadable.
				IEnumerable<Type> knownTypes = KnownTypesAnalyzer.GetKnownTypes(targetObject);
				DataContractSerializer serializer = new DataContractSerializer(targetObject.GetType(), knownTypes);
				BinaryFormatter formatter = new BinaryFormatter();
				// Simple style lets the reader resolve assemblies without an exact version match.
				formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
				// The known types are a Type[]. Each Type inside it is written through
				// System.UnitySerializationHolder, which is why the binder accepts that name.
				formatter.Serialize(outStream, knownTypes);
				serializer.WriteObject(outStream, targetObject);
				return outStream.ToArray();
			}
		}

		/// <summary>
		/// Converts stream with serialized object into specific object.
		/// </summary>
		/// <typeparam name="T">The type.</typeparam>
		/// <param name="data">Stream which contains target object.</param>
		/// <returns>Object which was contained in stream.</returns>
		private static T ConvertStreamBytesToPersistentObject<T>(Byte[] data) where T : class
		{
			if (data == null)
			{
				return null;
			}

			using (MemoryStream inStream = new MemoryStream(data))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
				// The binder must be set before Deserialize, so that the first record can only be
				// the known-type list.
				formatter.Binder = new KnownTypesBinder();
				IEnumerable<Type> knownTypes = (IEnumerable<Type>)formatter.Deserialize(inStream);
				// The writer used the object's runtime type as root, and the reader uses T.
				// Reading succeeds only when the stored root contract matches T's.
				DataContractSerializer serializer = new DataContractSerializer(typeof(T), knownTypes);
				// ReadObject continues from where the formatter stopped in the same stream.
				return (T)serializer.ReadObject(inStream);
			}
		}

		/// <summary>
		/// Binder limiting the stored known type list to type arrays and type references.
		/// </summary>
		private sealed class KnownTypesBinder : SerializationBinder
		{
			public override Type BindToType(String assemblyName, String typeName)
			{
				// Only the simple name of the assembly is compared; version and culture are
				// ignored. Of the core library's types, only those assignable to Type[] and
				// UnitySerializationHolder are resolved. Every other type ends in a
				// SerializationException naming the type and assembly.
				Assembly coreAssembly = typeof(Object).Assembly;
				if (String.Equals(new AssemblyName(assemblyName).Name, coreAssembly.GetName().Name, StringComparison.Ordinal))
				{
					Type type = coreAssembly.GetType(typeName, false);
					if (type != null
						&& (typeof(Type[]).IsAssignableFrom(type)
							|| String.Equals(type.FullName, "System.UnitySerializationHolder", StringComparison.Ordinal)))
					{
						return type;
					}
				}

				throw new SerializationException(String.Format(CultureInfo.InvariantCulture, "Type '{0}, {1}' is not expected in the known type list.", typeName, assemblyName));
			}
		}

		#endregion
	}
}
