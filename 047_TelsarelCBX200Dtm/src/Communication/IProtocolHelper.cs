namespace Telsarel.CBX200.Dtm.Communication
{
    /// <summary>
    /// IHelper Interface
    /// </summary>
    public interface IProtocolHelper
    {
        #region Public Methods

        /// <summary>
        /// The send command.
        /// </summary>
        /// <param name="command">
        /// The command.
        /// </param>
        /// <param name="communicationInterface">
        /// The communication interface.
        /// </param>
        /// <param name="timeout">
        /// The timeout.
        /// </param>
        /// <returns>
        /// The received bytes.
        /// </returns>
        byte[] SendCommand(byte[] command, ICommunicationInterface communicationInterface, uint? timeout);

        #endregion
    }
}
