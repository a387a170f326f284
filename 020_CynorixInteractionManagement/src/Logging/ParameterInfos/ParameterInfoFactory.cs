/*
 * Turns live values into parameter infos and reads infos back from a stream in the exact order
 * WriteTo used. Any mismatch, whether a wrong marker, an unknown kind byte or a truncated stream,
 * surfaces as InvalidDataException.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
	/// <summary>
	/// Creates parameter infos from values and from the form <see cref="IParameterInfo.WriteTo"/> writes.
	/// </summary>
	public static class ParameterInfoFactory
	{
		public static IParameterInfo CreateNull()
		{
			return new ParameterInfo(null, null);
		}

		public static IParameterInfo Create(object value)
		{
			if (value == null)
			{
				return CreateNull();
			}

			// The text uses the invariant culture, so 1.5 becomes "1.5" whatever the thread's
			// culture; the type is recorded by its full name.
			return new ParameterInfo(value.GetType().FullName, Convert.ToString(value, CultureInfo.InvariantCulture));
		}

		public static IParameterInfo CreateParameterInfoFromStream(Stream stream)
		{
			try
			{
				using (var reader = new BinaryReader(stream, Encoding.UTF8, true))
				{
					// The reader is opened with leaveOpen true, so the caller keeps the stream.
					if (reader.ReadInt32() != ParameterInfo.FormatMarker)
					{
						throw new InvalidDataException(InteractionManagerResource.InvalidDataExceptionDataInMemoryStreamHasIncompatibleFormat);
					}

					switch (reader.ReadByte())
					{
						case ParameterInfo.NullKind:
							return CreateNull();
						case ParameterInfo.ValueKind:
							// The type name is read first, matching WriteTo's order.
							string typeName = reader.ReadString();
							return new ParameterInfo(typeName, reader.ReadString());
						default:
							throw new InvalidDataException(InteractionManagerResource.InvalidDataExceptionMemoryStreamContainsUnknownParameterInfo);
					}
				}
			}
			catch (EndOfStreamException e)
			{
				// A stream that ends early is reported with the same incompatible-format message,
				// and the EndOfStreamException is kept as the inner exception.
				throw new InvalidDataException(InteractionManagerResource.InvalidDataExceptionDataInMemoryStreamHasIncompatibleFormat, e);
			}
		}
	}
}
