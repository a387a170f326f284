namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    /// Communication states initiated by the stack independent from the request results.
    /// </summary>
    public enum CommunicationState
    {
        /// <summary>
        /// Device connection is open and communication transactions are possible
        /// </summary>
        Running,

        /// <summary>
        /// The device seems to be not reachable, but neither the timeout nor the drop counter has been reached.
        /// </summary>
        Disturbed,

        /// <summary>
        /// Communication transactions are completed, but the quality of service is not enough to keep the device connected.
        /// </summary>
        Stopping,

        /// <summary>
        /// Device connection is closed
        /// </summary>
        Stopped,

        /// <summary>
        /// No state has been read yet
        /// </summary>
        Uninitialized,

        /// <summary>
        /// Device connection held open for a long operation
        /// </summary>
        LongTimeConnected
    }
}
