namespace Cynorix.ClrExtension.Common.Transporters.EnvelopeFormatters
{
    /// <summary>
    /// The message handled which is passed to
    /// protocol connectors.
    /// </summary>
    /// <param name="buffer">The bytes for this handler</param>
    /// <param name="offset">The position at which the message to send/process starts</param>
    /// <param name="count">The length of the message</param>
    internal delegate void SendMessageHandler(byte[] buffer, int offset, int count);
}
