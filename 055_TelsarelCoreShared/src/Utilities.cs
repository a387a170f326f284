using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Conversions, checksums, XML and address helpers shared by the core and the DTMs.
    /// </summary>
    public static class Utilities
    {
        #region Byte conversions

        /// <summary>
        /// Parses the text as a T ("0x" prefix: hexadecimal) and gives its bytes most significant first,
        /// as they go into a Modbus frame ("0x0200" as ushort gives 02 00).
        /// </summary>
        public static IEnumerable<byte> ConvertToByteArray<T>(this string value)
        {
            return ConvertToByteArray(value, typeof(T));
        }

        /// <summary>
        /// Parses the text as the given type ("0x" prefix: hexadecimal for integers) and gives its bytes
        /// most significant first; a string gives its ASCII bytes.
        /// </summary>
        public static IEnumerable<byte> ConvertToByteArray(this string value, Type type)
        {
            if (type == typeof(string))
                return Encoding.ASCII.GetBytes(value ?? string.Empty);

            object typed;
            var text = value?.Trim() ?? string.Empty;
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) && type != typeof(float) && type != typeof(double))
                typed = System.Convert.ChangeType(ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture), typeof(ulong));
            else if (type == typeof(bool))
                typed = text == "1" || bool.Parse(text);
            else
                typed = System.Convert.ChangeType(text, type, CultureInfo.CurrentCulture);

            return GetBytes(typed, type).Reverse();
        }

        /// <summary>
        /// Gives the bytes of a value as <see cref="Extensions.ConvertToType(byte[], Type, DataFormat)"/> reads them back:
        /// in machine order for Normal/BigEndian, in reversed order for LittleEndian; an array (ushort[], uint[])
        /// gives each element in turn, a string its ASCII bytes, a byte array itself.
        /// </summary>
        public static IEnumerable<byte> ConvertTypeToByteArray(this object value, Type type, DataFormat format = DataFormat.Byte)
        {
            if (type == typeof(string))
                return Encoding.ASCII.GetBytes(value as string ?? string.Empty);
            if (type == typeof(byte[]))
                return (byte[])value ?? new byte[0];
            if (type.IsArray)
            {
                var elementType = type.GetElementType();
                return ((Array)value).Cast<object>().SelectMany(v => ConvertTypeToByteArray(v, elementType, format)).ToList();
            }

            var bytes = GetBytes(value, type);
            return format == DataFormat.Word ? bytes.Reverse().ToArray() : bytes;
        }

        /// <summary>Machine-order bytes of a value converted to the given simple type.</summary>
        private static byte[] GetBytes(object value, Type type)
        {
            if (type == typeof(byte)) return new[] { unchecked((byte)System.Convert.ToUInt64(value)) };
            if (type == typeof(sbyte)) return new[] { unchecked((byte)System.Convert.ToInt64(value)) };
            if (type == typeof(bool)) return BitConverter.GetBytes(System.Convert.ToBoolean(value));
            if (type == typeof(char)) return BitConverter.GetBytes(System.Convert.ToChar(value));
            if (type == typeof(short)) return BitConverter.GetBytes(unchecked((short)System.Convert.ToInt64(value)));
            if (type == typeof(ushort)) return BitConverter.GetBytes(unchecked((ushort)System.Convert.ToUInt64(value)));
            if (type == typeof(int)) return BitConverter.GetBytes(unchecked((int)System.Convert.ToInt64(value)));
            if (type == typeof(uint)) return BitConverter.GetBytes(unchecked((uint)System.Convert.ToUInt64(value)));
            if (type == typeof(long)) return BitConverter.GetBytes(System.Convert.ToInt64(value));
            if (type == typeof(ulong)) return BitConverter.GetBytes(System.Convert.ToUInt64(value));
            if (type == typeof(float)) return BitConverter.GetBytes(System.Convert.ToSingle(value));
            if (type == typeof(double)) return BitConverter.GetBytes(System.Convert.ToDouble(value));
            throw new NotSupportedException(type.FullName);
        }

        /// <summary>The bit field of the given length starting at the given bit (0: least significant) of a register.</summary>
        public static int ExtractBits(ushort value, byte start, byte length)
        {
            return (value >> start) & ((1 << length) - 1);
        }

        /// <summary>
        /// The Modbus RTU CRC-16 (polynomial 0xA001, start 0xFFFF) of the data, low byte first as it is
        /// appended to a frame.
        /// </summary>
        public static byte[] ComputeCrc(this IEnumerable<byte> data)
        {
            ushort crc = 0xFFFF;
            foreach (var b in data)
            {
                crc ^= b;
                for (var i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return new[] { (byte)(crc & 0xFF), (byte)(crc >> 8) };
        }

        /// <summary>The bitmap as PNG bytes.</summary>
        public static byte[] BitmapToByteArray(Bitmap bitmap)
        {
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        #endregion

        #region Scaling and units

        /// <summary>The number divided by the scale (250 / 10 gives 25).</summary>
        public static object Divide(this object value, float scale)
        {
            return (double)(System.Convert.ToDecimal(value, CultureInfo.CurrentCulture) / (decimal)scale);
        }

        /// <summary>The number multiplied by the scale (25 * 10 gives 250).</summary>
        public static object Multiply(this object value, float scale)
        {
            return (double)(System.Convert.ToDecimal(value, CultureInfo.CurrentCulture) * (decimal)scale);
        }

        /// <summary>
        /// Converts a temperature between °C, °F and K (also written C, F, K, degC, degF); other or equal
        /// units leave the value as it is.
        /// </summary>
        public static double UnitConversion(double value, string fromUnit, string toUnit)
        {
            var from = TemperatureUnit(fromUnit);
            var to = TemperatureUnit(toUnit);
            if (from == null || to == null || from == to)
                return value;

            var celsius = from == 'C' ? value : from == 'F' ? (value - 32) * 5 / 9 : value - 273.15;
            return to == 'C' ? celsius : to == 'F' ? celsius * 9 / 5 + 32 : celsius + 273.15;
        }

        private static char? TemperatureUnit(string unit)
        {
            switch ((unit ?? string.Empty).Trim().Replace("°", string.Empty).Replace("deg", string.Empty).ToUpperInvariant())
            {
                case "C": return 'C';
                case "F": return 'F';
                case "K": return 'K';
                default: return null;
            }
        }

        #endregion

        #region XML

        /// <summary>Reads an object of type T from its XML text.</summary>
        public static T DeserializeFromString<T>(string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>
        /// Writes the object as XML text in the given default namespace ("" or null: none), without the
        /// xsi/xsd namespace declarations.
        /// </summary>
        public static string SerializeToString<T>(this T value, string defaultNamespace = null)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, defaultNamespace ?? string.Empty);
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                new XmlSerializer(value.GetType(), string.IsNullOrEmpty(defaultNamespace) ? null : defaultNamespace)
                    .Serialize(writer, value, namespaces);
                return writer.ToString();
            }
        }

        /// <summary>True when the XML text is valid against the XML schema text.</summary>
        public static bool IsXmlValid(string schema, string xml)
        {
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            using (var schemaReader = new StringReader(schema))
                settings.Schemas.Add(null, XmlReader.Create(schemaReader));
            try
            {
                using (var reader = XmlReader.Create(new StringReader(xml), settings))
                    while (reader.Read())
                    {
                    }
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
            catch (XmlSchemaValidationException)
            {
                return false;
            }
        }

        /// <summary>Transforms the XML text with the XSLT text; the parameters become xsl:param values.</summary>
        public static string XslTransform(string xslt, string xml, Dictionary<string, object> parameters = null)
        {
            var transform = new XslCompiledTransform();
            using (var xsltReader = XmlReader.Create(new StringReader(xslt)))
                transform.Load(xsltReader);

            var arguments = new XsltArgumentList();
            if (parameters != null)
                foreach (var parameter in parameters)
                    arguments.AddParam(parameter.Key, string.Empty, parameter.Value);

            using (var xmlReader = XmlReader.Create(new StringReader(xml)))
            using (var writer = new StringWriter(CultureInfo.InvariantCulture))
            {
                transform.Transform(xmlReader, arguments, writer);
                return writer.ToString();
            }
        }

        #endregion

        #region IP addresses

        /// <summary>True for a dotted IPv4 address of four numbers 0..255.</summary>
        public static bool IsIpAddressValid(string address)
        {
            IPAddress ip;
            return !string.IsNullOrEmpty(address) && address.Split('.').Length == 4
                   && IPAddress.TryParse(address, out ip) && ip.AddressFamily == AddressFamily.InterNetwork;
        }

        /// <summary>True when the start address is not above the end address.</summary>
        public static bool CompareIpAddress(string startAddress, string endAddress)
        {
            return ToNumber(startAddress) <= ToNumber(endAddress);
        }

        /// <summary>How many addresses the end lies above the start.</summary>
        public static uint FindDifferenceBetweenIpAddress(string startAddress, string endAddress)
        {
            return ToNumber(endAddress) - ToNumber(startAddress);
        }

        /// <summary>The address the given count above this one.</summary>
        public static string GetNextIpAddress(string address, uint count)
        {
            var bytes = BitConverter.GetBytes(ToNumber(address) + count);
            Array.Reverse(bytes);
            return new IPAddress(bytes).ToString();
        }

        private static uint ToNumber(string address)
        {
            var bytes = IPAddress.Parse(address).GetAddressBytes();
            Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        #endregion
    }
}
