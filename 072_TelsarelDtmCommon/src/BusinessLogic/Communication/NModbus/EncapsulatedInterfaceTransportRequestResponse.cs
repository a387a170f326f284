namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    using System;
    using global::Modbus.Data;
    using global::Modbus.Message;

    /// <summary>
    /// Represents a Modbus Encapsulated Interface Transport Request and Response.
    /// </summary>
    internal class EncapsulatedInterfaceTransportRequestResponse : ModbusMessageWithData<SimpleByteArray>, IModbusRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EncapsulatedInterfaceTransportRequestResponse" /> class.
        /// </summary>
        public EncapsulatedInterfaceTransportRequestResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EncapsulatedInterfaceTransportRequestResponse" /> class.
        /// </summary>
        /// <param name="slaveAddress">The slave address.</param>
        /// <param name="meiType">The mei type.</param>
        /// <param name="meiData">The mei data.</param>
        public EncapsulatedInterfaceTransportRequestResponse(byte slaveAddress, byte meiType, byte[] meiData)
            : base(slaveAddress, 43)
        {
            // The data buffer is the MEI type byte followed by the MEI data, so its length is
            // meiData.Length + 1.
            MessageImpl.Data = new SimpleByteArray((byte)(meiData.Length + 1));
            MeiType = meiType;
            MessageImpl.Data.NetworkBytes[0] = meiType;
            Buffer.BlockCopy(meiData, 0, MessageImpl.Data.NetworkBytes, 1, meiData.Length);
        }

        /// <summary>
        /// Gets or sets the MeiType.
        /// </summary>
        public byte MeiType
        {
            get { return MessageImpl.Data.NetworkBytes[0]; }

            set { MessageImpl.Data.NetworkBytes[0] = value; }
        }

        /// <summary>
        /// Gets or sets the MeiData.
        /// </summary>
        public byte[] MeiData
        {
            get
            {
                var bytes = MessageImpl.Data.NetworkBytes;
                // The buffer always holds at least the MEI type byte, so an empty payload gives an
                // empty array.
                var meiData = new byte[bytes.Length - 1];
                Buffer.BlockCopy(bytes, 1, meiData, 0, meiData.Length);
                return meiData;
            }

            set
            {
                // This writes into the existing buffer without resizing it. value must fit in the
                // buffer length minus 1, otherwise BlockCopy throws.
                Buffer.BlockCopy(value, 0, MessageImpl.Data.NetworkBytes, 1, value.Length);
            }
        }

        /// <summary>
        /// Gets the number of bytes in a minimum request/response message in RTU mode.
        /// </summary>
        /// <remarks>Used for calculating time between messages.</remarks>
        public override int MinimumFrameSize => 3;

        public void ValidateResponse(IModbusMessage response)
        {
        }

        protected override void InitializeUnique(byte[] frame)
        {
            // An RTU frame is address, function code, data and a 2-byte CRC. Removing those 4
            // bytes leaves the data starting at index 2. For example, a 10-byte frame yields 6
            // bytes, beginning with the MEI type.
            MessageImpl.Data = new SimpleByteArray((byte)(frame.Length - 4));
            Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, frame.Length - 4);
        }
    }
}
