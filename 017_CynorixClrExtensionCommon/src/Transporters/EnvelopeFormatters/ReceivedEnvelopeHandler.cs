using Cynorix.ClrExtension.Common.Messages;

namespace Cynorix.ClrExtension.Common.Transporters.EnvelopeFormatters
{
    /// <summary>
    /// The message handled which is passed to
    /// protocol connectors.
    /// </summary>
    /// <param name="envelope">The transporter message</param>
    internal delegate void ReceivedEnvelopeHandler(TransporterEnvelope envelope);
}
