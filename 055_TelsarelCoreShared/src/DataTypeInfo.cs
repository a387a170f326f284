namespace Telsarel.Core.Shared
{
    /// <summary>
    /// The kind of value a data item of the data model holds (the DatatypeInfo of a DataItem in the
    /// DataModel XML). Number, Enum and TerminalConnectionBitmap steer validation and display;
    /// DataSource marks scaled values of the communication.
    /// </summary>
    public enum DataTypeInfo
    {
        Unknown,
        Number,
        Enum,
        STRING,
        INT,
        NumericInt,
        DataSource,
        TerminalConnectionBitmap,
        TcBitmap,
        Bitmap,
        BitMap,
        Enumerable,
        Enumerator,
        EnumeratorType,
        OctetStringType,
        SignedNativeWord,
        UnsignedIntegerType
    }
}
