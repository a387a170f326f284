namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// This enum is used to denote the data type of a parameter.
    /// </summary>
    public enum ParameterType
    {
        /// <summary>
        /// Each member has an explicit number; give new members new numbers instead of renumbering
        /// existing ones.
        /// </summary>
        Enumeration = 0,
        Int = 1,
        Bool = 2,
        UInt = 3,
        ULong = 4,
        Long = 5,
        String = 6,
        DateTime = 7,
        TimeSpan = 8,
        Byte = 9,
        BinaryBitArray = 10,
        BinaryByteArray = 11,
        Float = 12,
        Double = 13,
        UShortArray = 14,
        FloatArray = 15
    }
}
