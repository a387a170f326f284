using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Binary data manager, provide methods to save and load
	/// <c>byte[]</c> data, which is used by parameter carriers.
	/// </summary>
	[Serializable]
	public class BinaryManager : IBinaryManager
	{
		private List<byte[]> _binaryData;

		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryManager"/> class.
		/// </summary>
		public BinaryManager()
		{
			this._binaryData = new List<byte[]>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BinaryManager"/> class
		/// with the specified initial binary data.
		/// </summary>
		/// <param name="data">Initial binary data.</param>
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="data"/> is a <c>null</c> reference.
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// The <paramref name="data"/> has a wrong format.
		/// </exception>
		public BinaryManager(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}

			using (MemoryStream stream = new MemoryStream(data))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new ByteListBinder();
				this._binaryData = formatter.Deserialize(stream) as List<byte[]>;
			}

			if (this._binaryData == null)
			{
				throw new ArgumentException(
					"Invalid input data, shoule be output of this class.",
					"data");
			}
		}

		/// <summary>
		/// Combines the binary data into one byte array.
		/// </summary>
		/// <returns>Combined binary data.</returns>
		public byte[] CombineBinaryData()
		{
			using (MemoryStream stream = new MemoryStream())
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Serialize(stream, this._binaryData);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Save a set of binary data.
		/// </summary>
		/// <param name="data">
		/// The data of the binary.
		/// </param>
		/// <returns>
		/// Index of the data. This index can be used by <see cref="ParameterCarrier"/>.
		/// </returns>
		public int SaveBinary(byte[] data)
		{
			if (this._binaryData == null)
			{
				this._binaryData = new List<byte[]>();
			}

			this._binaryData.Add(data);

			return this._binaryData.Count - 1;
		}

		/// <summary>
		/// Load a set of binary data.
		/// </summary>
		/// <param name="index">
		/// Index returned by <see cref="SaveBinary"/> method.
		/// </param>
		/// <returns>
		/// Loaded binary data.
		/// </returns>
		public byte[] LoadBinary(int index)
		{
			return this._binaryData[index];
		}

		/// <summary>
		/// Restricts deserialization to the list of byte arrays written by this class.
		/// </summary>
		public sealed class ByteListBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(byte[]).FullName)
				{
					return typeof(byte[]);
				}

				if (typeName == typeof(byte[][]).FullName)
				{
					return typeof(byte[][]);
				}

				if (typeName != null &&
					typeName.StartsWith("System.Collections.Generic.List`1[[System.Byte[],", StringComparison.Ordinal))
				{
					return typeof(List<byte[]>);
				}

				throw new SerializationException("Unexpected type in binary data.");
			}
		}
	}
}
