using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Cynorix.FrameComponent.Utilities;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Carry the parameter which is used in the remote call.
	/// <remarks>
	/// The parameter can be any <c>.NET</c> object which will be serialized along the messages.
	/// Meanwhile, the parameter can be received by the remote side.
	/// By using the carried parameters, it is possible to use by reference parameter
	/// over the remote call.
	/// </remarks>
	/// </summary>
	[DataContract]
	public sealed class ParameterCarrier : IBinaryProvider
	{
		private const int InvalidIndex = -1;
		private const int ObjectReferenceIndex = -2;

		// byte[] binary data which is not serialized to String.
		// We only transfer this data with its binary format, no string format.
		private byte[] _binaryData;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterCarrier"/> class
		/// with the DTM object reference.
		/// </summary>
		/// <param name="objectReference">A valid reference to the DTM object.</param>
		/// <exception cref="System.ArgumentNullException">
		/// The parameter <paramref name="objectReference"/> is <c>null</c> reference.
		/// </exception>
		public ParameterCarrier(ObjectReference objectReference)
		{
			if (objectReference == null)
			{
				throw new ArgumentNullException("objectReference");
			}

			this.BinaryDataIndex = ObjectReferenceIndex;
			this.Serialize(objectReference);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterCarrier"/> class.
		/// </summary>
		private ParameterCarrier()
		{
			this.BinaryDataIndex = InvalidIndex;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Gets a value indicating whether the type of the parameter carried
		/// in this instance is a DTM object reference.
		/// </summary>
		/// <value>
		/// If the type of the parameter is actually a DTM object reference (<see cref="ObjectReference"/>),
		/// then the value is <c>true</c>. Otherwise, the value is <c>false</c>.
		/// </value>
		public bool IsObjectReference
		{
			get { return this.BinaryDataIndex == ObjectReferenceIndex; }
		}

		/// <summary>
		/// Save the parameter into a <see cref="ParameterCarrier"/> instance.
		/// </summary>
		/// <param name="parameter">Parameter to be saved.</param>
		/// <returns>Parameter carrier for the input.</returns>
		/// <remarks>
		/// Currently we only support serializable parameters,
		/// see <see cref="DataContractSerializer"/> for details.
		/// </remarks>
		public static ParameterCarrier Create(object parameter)
		{
			if (parameter == null)
			{
				return null;
			}

			ObjectReference reference = parameter as ObjectReference;
			if (reference != null)
			{
				return new ParameterCarrier(reference);
			}

			ParameterCarrier result = new ParameterCarrier();

			result.Serialize(parameter);

			return result;
		}

        /// <summary>
        /// Resolves parameter represented by the specified <paramref name="parameterCarrier"/> instance.
        /// </summary>
        /// <param name="parameterCarrier">The carrier instance that represents the parameter to be resolved.</param>
        /// <returns>The instance of the resolved type.</returns>
		public static object Resolve(ParameterCarrier parameterCarrier)
		{
			return Resolve(parameterCarrier, typeof(object));
		}

        /// <summary>
        /// Resolves parameter represented by the specified <paramref name="parameterCarrier"/> instance,
        /// building it only when its carried type is the <paramref name="expectedType"/> or derives from it.
        /// </summary>
        /// <param name="parameterCarrier">The carrier instance that represents the parameter to be resolved.</param>
        /// <param name="expectedType">The type the receiver declares for the parameter.</param>
        /// <returns>The instance of the resolved type.</returns>
        /// <exception cref="SerializationException">The carried type is not the expected one.</exception>
		public static object Resolve(ParameterCarrier parameterCarrier, Type expectedType)
		{
			if (parameterCarrier == null)
			{
				return null;
			}

			if (parameterCarrier.IsObjectReference)
			{
				return parameterCarrier.ResolveObjectReference();
			}
			else
			{
				return parameterCarrier.Resolve(expectedType);
			}
		}

		/// <summary>
		/// Resolve the object reference.
		/// </summary>
		/// <returns>Object reference.</returns>
		/// <exception cref="System.InvalidOperationException">
		/// This instance does not hold an object reference.
		/// </exception>
		public ObjectReference ResolveObjectReference()
		{
			if (!this.IsObjectReference)
			{
				throw new InvalidOperationException("The parameter carrier does not contains object reference.");
			}

			return new ObjectReference(new Guid(this.ParameterData), this.ParameterType);
		}
		#endregion
		#region Helper

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="obj">The object to determined whether is equal to this object.</param>
		/// <returns>
		/// True if the specified object equals to this object; otherwise, false.
		/// </returns>
		public override bool Equals(object obj)
		{
			ParameterCarrier other = obj as ParameterCarrier;
			if (other == null)
			{
				return false;
			}

			return this.ParameterType == other.ParameterType &&
				this.ParameterData == other.ParameterData;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="ParameterCarrier"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return (this.ParameterType ?? string.Empty).GetHashCode() ^ (this.ParameterData ?? string.Empty).GetHashCode();
		}

		void IBinaryProvider.SaveBinary(IBinaryManager manager)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

			if (this._binaryData != null)
			{
				this.BinaryDataIndex = manager.SaveBinary(this._binaryData);
			}
		}

		void IBinaryProvider.LoadBinary(IBinaryManager manager)
		{
			if (manager == null)
			{
				throw new ArgumentNullException("manager");
			}

			if (this.BinaryDataIndex > InvalidIndex)
			{
				this._binaryData = manager.LoadBinary(this.BinaryDataIndex);
			}
		}

		/// <summary>
		/// Serialize an object to string.
		/// </summary>
		/// <param name="obj">Object to be serialized.</param>
		/// <param name="knownTypes">Known types to be serialized.</param>
		/// <returns>Serialized string.</returns>
		private static string SerializeObject(object obj, IEnumerable<Type> knownTypes)
		{
			Type type = obj.GetType();

			DataContractSerializer ser = knownTypes != null
				? new DataContractSerializer(type, knownTypes)
				: new DataContractSerializer(type);

			using (MemoryStream stream = new MemoryStream())
			{
				ser.WriteObject(stream, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		private static byte[] SerializeBitmap(Bitmap bitmap)
		{
			if (bitmap == null)
			{
				return null;
			}

			using (MemoryStream stream = new MemoryStream())
			{
				ImageFormat format = bitmap.RawFormat;
				if (format.Equals(ImageFormat.MemoryBmp))
				{
					format = ImageFormat.Bmp;
				}

				bitmap.Save(stream, format);
				return stream.ToArray();
			}
		}

		private static byte[] SerializeIcon(Icon icon)
		{
			if (icon == null)
			{
				return null;
			}

			using (MemoryStream stream = new MemoryStream())
			{
				icon.Save(stream);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Resolve object from string data.
		/// </summary>
		/// <param name="data">Data to be resolved.</param>
		/// <param name="type">Type of the data.</param>
		/// <param name="knownTypeNames">Known type names.</param>
		/// <returns>Resolved object.</returns>
		private static object ResolveObject(string data, Type type, ICollection<string> knownTypeNames)
		{
			DataContractSerializer ser;

			if (knownTypeNames != null && knownTypeNames.Count > 0)
			{
				List<Type> knownTypes = new List<Type>();

				foreach (string typeName in knownTypeNames)
				{
					Type knownType = TypeParser.GetType(typeName);
					if (knownType == null)
					{
						return null;
					}
					else if (!Attribute.IsDefined(knownType, typeof(DataContractAttribute)))
					{
						// Only data contracts are written as known types (see KnownTypesAnalyzer).
						throw new SerializationException("Unexpected known type " + typeName + ".");
					}
					else
					{
						knownTypes.Add(knownType);
					}
				}

				ser = new DataContractSerializer(type, knownTypes);
			}
			else
			{
				ser = new DataContractSerializer(type);
			}

			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(data)))
			{
				XmlDictionaryReader reader = XmlDictionaryReader.CreateTextReader(stream, Encoding.UTF8, new XmlDictionaryReaderQuotas(), null);
				return ser.ReadObject(reader);
			}
		}

		private static Bitmap ResolveBitmap(byte[] data)
		{
			if (data == null)
			{
				return null;
			}

			using (MemoryStream stream = new MemoryStream(data))
			{
				return new Bitmap(new Bitmap(stream));
			}
		}

		private static Icon ResolveIcon(byte[] data)
		{
			if (data == null)
			{
				return null;
			}

			using (MemoryStream stream = new MemoryStream(data))
			{
				return new Icon(stream);
			}
		}

		private void Serialize(ObjectReference objectReference)
		{
			this.ParameterType = objectReference.ImplementedInterface;
			this.ParameterData = objectReference.Id.ToString();
		}

		private void Serialize(object parameter)
		{
			Type type = parameter.GetType();

			this.ParameterType = type.AssemblyQualifiedName;

			if (type == typeof(byte[]))
			{
				this._binaryData = (byte[])parameter;
				return;
			}
			else if (type == typeof(string))
			{
				this.ParameterData = (string)parameter;
				return;
			}
			else if (type == typeof(Bitmap))
			{
				this._binaryData = ParameterCarrier.SerializeBitmap(parameter as Bitmap);
				return;
			}
			else if (type == typeof(Icon))
			{
				this._binaryData = ParameterCarrier.SerializeIcon(parameter as Icon);
				return;
			}

			IBinaryProvider binaryProvider = parameter as IBinaryProvider;

			if (binaryProvider != null)
			{
				BinaryManager manager = new BinaryManager();
				binaryProvider.SaveBinary(manager);
				this._binaryData = manager.CombineBinaryData();
			}

			var knownTypes = new KnownTypesAnalyzer().GetKnownTypes(parameter);
			this.ParameterData = SerializeObject(parameter, knownTypes);
			if (knownTypes != null)
			{
				this.KnownTypes = knownTypes.Select(t => t.AssemblyQualifiedName).ToArray();
			}
		}

        /// <summary>
        /// Resolves this instance.
        /// </summary>
        /// <param name="expectedType">The type the receiver declares for the parameter.</param>
        /// <returns>The resolved parameter.</returns>
		private object Resolve(Type expectedType)
		{
			object result;

			Type type = TypeParser.GetType(this.ParameterType);
			if (!expectedType.IsAssignableFrom(type))
			{
				throw new SerializationException("The carried type " + this.ParameterType + " is not the expected " + expectedType + ".");
			}

			if (type == typeof(byte[]))
			{
				result = this._binaryData;
			}
			else if (type == typeof(string))
			{
				result = this.ParameterData;
			}
			else if (type == typeof(Bitmap))
			{
				result = ParameterCarrier.ResolveBitmap(this._binaryData);
			}
			else if (type == typeof(Icon))
			{
				result = ParameterCarrier.ResolveIcon(this._binaryData);
			}
			else
			{
				result = ParameterCarrier.ResolveObject(this.ParameterData, type, this.KnownTypes);

				IBinaryProvider binaryProvider = result as IBinaryProvider;
				if (binaryProvider != null)
				{
					BinaryManager manager = new BinaryManager(this._binaryData);
					binaryProvider.LoadBinary(manager);
				}
			}

			return result;
		}

		/// <summary>
		/// Gets ot sets the parameter type stored in this instance.
		/// </summary>
		[DataMember]
		private string ParameterType { get; set; }

		/// <summary>
		/// Gets or sets the data of this parameter.
		/// </summary>
		[DataMember]
		private string ParameterData { get; set; }

		/// <summary>
		/// Gets or sets the index in the binary data manager.
		/// </summary>
		[DataMember]
		private int BinaryDataIndex { get; set; }

		/// <summary>
		/// Gets or sets the known types.
		/// </summary>
		[DataMember]
		private string[] KnownTypes { get; set; }
		#endregion
	}
}
