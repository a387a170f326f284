namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
#pragma warning disable CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
    /// <summary>
    /// Selects the analog input range on the 30 A variant. The numbers are the raw range codes, so
    /// each must equal its constant in AIRangesValues30A.
    /// </summary>
    public enum AIRanges30A : int
    {
        /// <summary>
        /// Current 20 A
        /// </summary>
        Current_20A = 0,
        /// <summary>
        /// Current 25 A
        /// </summary>
        Current_25A = 1,
        /// <summary>
        /// Current 30 A
        /// </summary>
        Current_30A = 2
    }
}

#pragma warning restore CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
