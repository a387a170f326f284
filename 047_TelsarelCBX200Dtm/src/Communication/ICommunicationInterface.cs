namespace Telsarel.CBX200.Dtm.Communication
{
    /// <summary>
    /// The CommunicationInterface interface.
    /// </summary>
    public interface ICommunicationInterface
    {
        #region Public Methods

        /// <summary>
        /// Read to communication interface
        /// </summary>
        /// <param name="count">
        /// count of bytes read.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <returns>
        /// returns bytes read from communcation interface
        /// </returns>
        byte[] Read(uint? count, uint? timeout);

        /// <summary>
        /// Write to communication interface
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        void Write(byte[] command);
        #endregion
    }
}
