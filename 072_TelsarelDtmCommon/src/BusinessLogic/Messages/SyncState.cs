namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    /// <summary>
    /// This enum is used to denote the current state of the backend.
    /// </summary>
    public enum SyncState
    {
        /// <summary>
        /// No connection to device.
        /// </summary>
        Disconnected = 0,

        /// <summary>
        /// Connection to device, but no data is synced.
        /// </summary>
        ConnectedNotSynced,

        /// <summary>
        /// Connection to device, and synced data is available.
        /// </summary>
        ConnectedSynced
    }
}
