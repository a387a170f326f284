namespace Telsarel.Dtm.Act20cCM.Shared.Definitions
{
    /// <summary>
    /// Integer copies of the AIRanges60A codes, for places that need constants. Keep them equal to
    /// the enum.
    /// </summary>
    public static class AIRangesValues60A
    {
        /// <summary>
        /// Current 40 A
        /// </summary>
        public const int Current_40A = 0;

        /// <summary>
        /// Current 50 A
        /// </summary>
        public const int Current_50A = 1;

        /// <summary>
        /// Current 60 A
        /// </summary>
        public const int Current_60A = 2;
    }
}
