namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Defines the type of the parameter
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Type is an enumeration
        /// </summary>
        Enumeration = 0,

        /// <summary>
        /// Type is an int
        /// </summary>
        Int = 1,

        /// <summary>
        /// Type is a boolean
        /// </summary>
        Bool = 2,

        /// <summary>
        /// Type is an uint
        /// </summary>
        UInt = 3,

        /// <summary>
        /// Type is an ulong
        /// </summary>
        ULong = 4,

        /// <summary>
        /// Type is a long
        /// </summary>
        Long = 5,

        /// <summary>
        /// Type is string
        /// </summary>
        String = 6,

        /// <summary>
        /// Type is an datetime
        /// </summary>
        DateTime = 7,

        /// <summary>
        /// Type is an timespan
        /// </summary>
        TimeSpan = 8,

        /// <summary>
        /// Type is an byte
        /// </summary>
        Byte = 9,

        /// <summary>
        /// Type is an binary bit array
        /// </summary>
        BinaryBitArray = 10,

        /// <summary>
        /// Type is an binary byte array
        /// </summary>
        BinaryByteArray = 11,

        /// <summary>
        /// The float
        /// </summary>
        Float = 12,

        /// <summary>
        /// The double
        /// </summary>
        Double = 13,

        /// <summary>
        /// Type is an ushort array
        /// </summary>
        UShortArray = 14,

        /// <summary>
        /// Type is an float array
        /// </summary>
        FloatArray = 15,
    }
}
