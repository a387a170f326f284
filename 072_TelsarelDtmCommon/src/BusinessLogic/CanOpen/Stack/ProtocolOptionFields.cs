using System.Collections.Generic;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Represents the protocol option fields of the CANopen standard.
    /// </summary>
    internal class ProtocolOptionFields : IProtocolOptionFields
    {
        /// <summary>
        /// Holds the protocol determination bits of the canOpen standard.
        /// </summary>
        private IProtocolControl protocolControl;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolOptionFields"/> class.
        /// </summary>
        public ProtocolOptionFields()
        {
            protocolControl = new ProtocolControl();
            Initialize();
        }

        /// <summary>
        /// Gets or sets the protocol control.
        /// </summary>
        public ProtocolControl ProtocolControl
        {
            get
            {
                return protocolControl as ProtocolControl;
            }
            set
            {
                protocolControl = value;
            }
        }

        /// <summary>
        /// Gets or sets the counter byte.
        /// </summary>
        public byte CounterByte { get; set; }

        /// <summary>
        /// Gets or sets the network identifier.
        /// </summary>
        public byte NetworkId { get; set; }

        /// <summary>
        /// Gets or sets the encoded data.
        /// </summary>
        public CanOpenDefinitions.EncodedData EncodedData { get; set; }

        /// <summary>
        /// Gets the header of the message.
        /// </summary>
        /// <returns>A <see cref="IEnumerable{Byte}"/> of the message header bytes.</returns>
        public IEnumerable<byte> GetHeader()
        {
            // Header layout is the control byte and a zero byte, then the counter, network id and
            // encoded-data bytes in that fixed order, each only when its option bit is set. For
            // example, with only the counter and network id options set the header is four bytes.
            var headerList = new List<byte>();

            headerList.Add(protocolControl.GetByte());
            headerList.Add(0); // Length Field is Always followed by 0
            if (protocolControl.CounterByte)
            {
                // Post-increment: this header carries the current counter and the next call gets
                // the next value, wrapping from 255 to 0. Every call advances it, so building a
                // header has a side effect.
                headerList.Add(this.CounterByte++);
            }

            if (protocolControl.NetworkIdOption)
            {
                headerList.Add(this.NetworkId);
            }

            if (protocolControl.EncodedDataOption)
            {
                headerList.Add((byte)this.EncodedData);
            }

            return headerList;
        }

        /// <summary>
        /// This method is used to initialize the <see cref="ProtocolOptionFields"/> instance.
        /// </summary>
        private void Initialize()
        {
            this.CounterByte = 0x00;
            this.NetworkId = 0x00;
            this.EncodedData = CanOpenDefinitions.EncodedData.Unsigned8;
        }
    }
}
