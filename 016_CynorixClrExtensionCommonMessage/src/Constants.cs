namespace Cynorix.ClrExtension.Common.Messages
{
    /// <summary>
    /// Class containing constants used for communication.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The user base message.
        /// </summary>
        public const int WM_USER = 0x400; // WM_USER

        /// <summary>
        /// The user message for node controller-to-node get extent exchange.
        /// </summary>
        public const int WM_USER_GETEXTENT = WM_USER + 1;

        /// <summary>
        /// The user message for node controller-to-host window initialization.
        /// </summary>
        public const int WM_USER_INITHOSTWND = WM_USER + 2;

        /// <summary>
        /// The user message for node controller-to-host window, host window-to-node tabbing explicitly.
        /// </summary>
        public const int WM_USER_TABBINGENDED = WM_USER + 3;
    }
}
