namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    /// <summary>
    /// Integer copies of the AIRanges30A codes, for places that need constants. Keep them equal to
    /// the enum.
    /// </summary>
    public static class AIRangesValues30A
    {
        /// <summary>
        /// Current 20 A
        /// </summary>
        public const int Current_20A = 0;

        /// <summary>
        /// Current 25 A
        /// </summary>
        public const int Current_25A = 1;

        /// <summary>
        /// Current 30 A
        /// </summary>
        public const int Current_30A = 2;
    }
}
