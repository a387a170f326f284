namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
#pragma warning disable CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility

    /// <summary>
    /// Selects the analog input range on the 60 A variant. The numbers are the raw range codes, so
    /// each must equal its constant in AIRangesValues60A.
    /// </summary>
    public enum AIRanges60A : int
    {
        /// <summary>
        /// Current 40 A
        /// </summary>
        Current_40A = 0,
        /// <summary>
        /// Current 50 A
        /// </summary>
        Current_50A = 1,
        /// <summary>
        /// Current 60 A
        /// </summary>
        Current_60A = 2
    }
}

#pragma warning restore CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
