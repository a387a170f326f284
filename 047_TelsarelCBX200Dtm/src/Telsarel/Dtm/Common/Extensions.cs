/*
 * Converts byte arrays to and from hexadecimal text with SoapHexBinary, two digits per byte:
 * {0x1A, 0xFF} becomes "1AFF".
 */
namespace Telsarel.Dtm.Common
{
    public static class Extensions
    {
        public static string ToHexString(this byte[] data)
        {
            return new System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary(data).ToString();
        }

        public static byte[] ToByteArray(this string data)
        {
            return System.Runtime.Remoting.Metadata.W3cXsd2001.SoapHexBinary.Parse(data).Value;
        }
    }
}
