#pragma warning disable CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    /// <summary>
    /// Selects the analog input range on the Cml 10 A variant. Here 10 A is code 2 as in AIRanges,
    /// but 5 A is code 1, not 0.
    /// </summary>
    public enum AIRangesCml10A : int
    {
        /// <summary>
        /// Current 1 A
        /// </summary>
        Current_1A = 0,
        /// <summary>
        /// Current 5 A
        /// </summary>
        Current_5A = 1,
        /// <summary>
        /// Current 10 A
        /// </summary>
        Current_10A = 2
    }
}
#pragma warning restore CA1720 // Enum Value Identifier contains type name //Bluetooth Compatibility
