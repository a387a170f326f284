using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Cynorix.ClrExtension.Common.Messages
{
    /// <summary>
    /// Data class to serialize the exception in the Windows Communication Foundation (WCF).
    /// The exceptions thrown by a DTM will be serialized with this class.
    /// </summary>
    /// <remarks>
    /// To serialize and deserialize generic exception, it stores a serialized binary exception.
    /// When deserializing such an exception, if the exception type (class) is not loaded,
    /// the specific information (class data) of the exception is lost.
    /// However, its class name (<see cref="ExceptionType"/>) and its message are restored.
    /// </remarks>
	[DataContract]
	public class ExceptionInfo
	{
        /// <summary>
        /// Gets or sets the type of the exception (assembly qualified class name).
        /// </summary>
		[DataMember]
		public string ExceptionType { get; set; }

        /// <summary>
        /// Gets or sets the message associated with the exception.
        /// </summary>
		[DataMember]
		public string Message { get; set; }

        [DataMember]
        private byte[] SerializedException { get; set; }

        /// <summary>
        /// Create an instance from an exception.
        /// </summary>
        /// <param name="exception">
        /// The exception used to create this instance. This parameter can not be <c>null</c>.
        /// </param>
        /// <returns>
        /// The created instance.
        /// </returns>
        public static ExceptionInfo Create(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

			ExceptionInfo info = new ExceptionInfo
			{
				ExceptionType = exception.GetType().AssemblyQualifiedName,
				Message = exception.Message
			};

            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    formatter.Serialize(memoryStream, exception);
                    info.SerializedException = memoryStream.ToArray();
                }
            }
			catch (SerializationException)
			{
				// sorry, directly serializing this exception is not possible.
			}
			catch (TypeLoadException)
			{
				// the type of the exception can not be loaded.
			}

            return info;
        }

        /// <summary>
        /// Resolve an exception from an <see cref="ExceptionInfo"/> instance.
        /// </summary>
        /// <param name="exceptionInfo">
        /// The exception information used to resolve the original exception.
        /// This value can be <c>null</c>.
        /// </param>
        /// <returns>
        /// If the specified <paramref name="exceptionInfo"/> is <c>null</c>,
        /// then <c>null</c> will be returned.
        /// If the exception was <b>directly</b> serializable, then the
        /// exception will be resolved. Otherwise, the resolve process
        /// will fail and <c>null</c> will be returned.
        /// </returns>
        public static Exception Resolve(ExceptionInfo exceptionInfo)
        {
            if (exceptionInfo == null)
            {
                return null;
            }

            Exception result = null;

			try
			{
				if (exceptionInfo.SerializedException != null)
				{
					BinaryFormatter formatter = new BinaryFormatter();
					formatter.Binder = new ExceptionBinder();
					using (MemoryStream memoryStream = new MemoryStream(exceptionInfo.SerializedException, false))
					{
						result = (Exception)formatter.Deserialize(memoryStream);
					}
				}
			}
			catch (SerializationException)
			{
				// do not restore serialized object.
			}

            return result;
        }

		/// <summary>
		/// Restricts deserialization to exception types and the simple data they carry.
		/// </summary>
		public sealed class ExceptionBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = null;
				try
				{
					type = Type.GetType(typeName + ", " + assemblyName, false);
				}
				catch (ArgumentException)
				{
				}
				catch (IOException)
				{
				}
				catch (BadImageFormatException)
				{
				}
				catch (TypeLoadException)
				{
				}

				if (type != null && IsAllowed(type))
				{
					return type;
				}

				throw new SerializationException("Unexpected type in exception data.");
			}

			private static bool IsAllowed(Type type)
			{
				while (type.IsArray)
				{
					type = type.GetElementType();
				}

				return type.IsPrimitive
					|| type.IsEnum
					|| type == typeof(string)
					|| type == typeof(decimal)
					|| type == typeof(DateTime)
					|| type == typeof(TimeSpan)
					|| type == typeof(Guid)
					|| typeof(Exception).IsAssignableFrom(type)
					|| type.FullName == "System.Collections.ListDictionaryInternal"
					|| type.FullName == "System.Collections.ListDictionaryInternal+DictionaryNode";
			}
		}
    }
}
