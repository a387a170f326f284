using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Describes the protocol option fields of the CANopen standard.
    /// </summary>
    internal interface IProtocolOptionFields
    {
        /// <summary>
        /// Gets or sets the protocol control.
        /// </summary>
        ProtocolControl ProtocolControl { get; set; }

        /// <summary>
        /// Gets or sets the counter byte.
        /// </summary>
        byte CounterByte { get; set; }

        /// <summary>
        /// Gets or sets the network identifier.
        /// </summary>
        byte NetworkId { get; set; }

        /// <summary>
        /// Gets or sets the encoded data.
        /// </summary>
        CanOpenDefinitions.EncodedData EncodedData { get; set; }

        /// <summary>
        /// Gets the header of the message.
        /// </summary>
        /// <returns>The message header bytes.</returns>
        IEnumerable<byte> GetHeader();
    }
}
