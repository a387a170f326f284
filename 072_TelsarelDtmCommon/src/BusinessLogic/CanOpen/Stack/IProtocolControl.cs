using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Describes the protocol determination bits of the CANopen standard.
    /// </summary>
    internal interface IProtocolControl
    {
        /// <summary>
        /// Gets or sets a value indicating whether the extend flag is set.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag", Justification = "Use the CANopen name.")]
        bool ExtendFlag { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the protocol control is extended.
        /// </summary>
        bool ExtendProtocolControl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a counter byte is used.
        /// </summary>
        bool CounterByte { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the network id option is used.
        /// </summary>
        bool NetworkIdOption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the encoded data option is used.
        /// </summary>
        bool EncodedDataOption { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the access flag is set.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag", Justification = "Use the CANopen name.")]
        bool AccessFlag { get; set; }

        /// <summary>
        /// Gets the protocol control as byte.
        /// </summary>
        /// <returns>The protocol control byte.</returns>
        byte GetByte();
    }
}
