/*
 * Keeps a logged value as a type name and a text, where a null type name means a null value.
 * WriteTo stores an int marker and a kind byte, followed for non-null values by two
 * length-prefixed UTF-8 strings, type name first.
 */
using System.IO;
using System.Text;

namespace Cynorix.InteractionManagement.Logging.ParameterInfos
{
	internal class ParameterInfo : IParameterInfo
	{
		internal const int FormatMarker = 0x464E4950;
		internal const byte NullKind = 0;
		internal const byte ValueKind = 1;

		internal ParameterInfo(string typeName, string value)
		{
			TypeName = typeName;
			Value = value;
		}

		public bool IsNull
		{
			get { return TypeName == null; }
		}

		public string TypeName { get; private set; }

		public string Value { get; private set; }

		public void WriteTo(Stream stream)
		{
			// The writer is created with leaveOpen true, so disposing it leaves the caller's
			// stream open.
			using (var writer = new BinaryWriter(stream, Encoding.UTF8, true))
			{
				writer.Write(FormatMarker);
				writer.Write(IsNull ? NullKind : ValueKind);
				if (!IsNull)
				{
					writer.Write(TypeName);
					// A null Value is written as an empty string and therefore reads back as ""
					// rather than null.
					writer.Write(Value ?? string.Empty);
				}
			}
		}

		public override string ToString()
		{
			return IsNull ? "null" : TypeName + ": " + Value;
		}
	}
}
