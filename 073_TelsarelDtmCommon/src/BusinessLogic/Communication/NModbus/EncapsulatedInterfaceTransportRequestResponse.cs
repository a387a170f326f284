/*
 * Models a Modbus Encapsulated Interface Transport message whose data starts with the MEI type
 * byte and continues with the MEI payload. One constructor builds an outgoing request, and the
 * parameterless one lets frame parsing fill the data through InitializeUnique.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Modbus.Data;
using Modbus.Message;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    internal class EncapsulatedInterfaceTransportRequestResponse : ModbusMessageWithData<SimpleByteArray>, IModbusRequest
    {
        public EncapsulatedInterfaceTransportRequestResponse()
        {
            
        }

        /// <summary>
        /// For 4 payload bytes the buffer holds 5: index 0 is the MEI type and indices 1 to 4 are
        /// the payload. The byte cast limits the payload to 254 bytes.
        /// </summary>
        public EncapsulatedInterfaceTransportRequestResponse(byte slaveAddress, byte meiType, byte[] meiData) : base (slaveAddress, (byte)ModbusFunctionCodes.EncapsulatedInterfaceTransport)
        {
            MessageImpl.Data = new SimpleByteArray((byte)(meiData.Length + 1)); 
            MeiType = meiType;
            MessageImpl.Data.NetworkBytes[0] = meiType;
            Buffer.BlockCopy(meiData, 0, MessageImpl.Data.NetworkBytes, 1, meiData.Length);
        }

    #region Public Methods

        public byte MeiType
        {
            get
            {
                return MessageImpl.Data.NetworkBytes[0];
            }

            set
            {
                MessageImpl.Data.NetworkBytes[0] = value;
            }
        }

        public byte[] MeiData
        {
            get
            {
                var tmp = MessageImpl.Data.NetworkBytes;
                // Returns a new copy of the bytes after the MEI type.
                var retVal = new byte[tmp.Length - 1];
                Buffer.BlockCopy(tmp, 1, retVal, 0, retVal.Length);
                return retVal;
            }

            set
            {
                // Overwrites the buffer in place without resizing it, so value must fit the
                // existing payload length.
                Buffer.BlockCopy(value, 0, MessageImpl.Data.NetworkBytes, 1, value.Length);
            }
        }

        /// <summary>
        /// Minimum required size of the Modbus frame.
        /// </summary>
        public override int MinimumFrameSize
        {
            get { return 3; } // function code + MEI type + >= 1 bytes for data
        }

        public void ValidateResponse(IModbusMessage response)
        {
        }

    #endregion
        protected override void InitializeUnique(byte[] frame)
        {
            // A 9-byte frame yields 5 data bytes copied from index 2, which skips the slave
            // address and function code at the front and the two CRC bytes at the end.
            MessageImpl.Data = new SimpleByteArray((byte)(frame.Length - 4)); //remove bytes for slave-id, function code and crc
            Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, frame.Length - 4);
        }
    }
}
