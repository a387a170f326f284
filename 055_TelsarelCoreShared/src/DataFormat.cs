namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Byte order of device data. Byte (0) and Word (1) are the values a device reports in its
    /// DataFormat parameter; Word data is converted little-endian.
    /// </summary>
    public enum DataFormat
    {
        Byte = 0,
        Word = 1
    }
}
