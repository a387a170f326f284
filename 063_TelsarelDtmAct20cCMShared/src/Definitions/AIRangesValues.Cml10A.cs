namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    /// <summary>
    /// Integer copies of the AIRangesCml10A codes, for places that need constants. Keep them equal
    /// to the enum.
    /// </summary>
    public static class AIRangesValuesCml10A
    {
        /// <summary>
        /// Current 1 A
        /// </summary>
        public const int Current_1A = 0;

        /// <summary>
        /// Current 5 A
        /// </summary>
        public const int Current_5A = 1;

        /// <summary>
        /// Current 10 A
        /// </summary>
        public const int Current_10A = 2;
    }
}
