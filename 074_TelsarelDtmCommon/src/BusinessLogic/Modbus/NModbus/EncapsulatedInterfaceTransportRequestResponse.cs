/*
 * Message for Modbus function 0x2B with a caller-chosen MEI type, kept as one byte array holding
 * the MEI type at index 0 followed by the MEI data. The constructor with arguments builds an
 * outgoing request. The parameterless constructor together with InitializeUnique is the path taken
 * when the converter parses a response frame.
 */
using Modbus.Message;
using Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus;
using System;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus.NModbus
{
    /// <summary>
    /// Encapsulated Intervace Transport (0x2B) MEI Transport (0x0D) Request/Response
    /// </summary>
    internal class EncapsulatedInterfaceTransportRequestResponse : ModbusMessageWithData<SimpleByteArray>, IModbusRequest
    {
        public EncapsulatedInterfaceTransportRequestResponse()
        {
        }

        public EncapsulatedInterfaceTransportRequestResponse(byte slaveAddress, byte meiType, byte[] meiData) 
            : base(slaveAddress, ModbusRequestFunctionCodes.EncapsulatedInterfaceTransport)
        {
            // The payload size is held in a byte, so MEI data must be at most 254 bytes long.
            MessageImpl.Data = new SimpleByteArray((byte)(meiData.Length + 1));
            MeiType = meiType;
            MessageImpl.Data.NetworkBytes[0] = meiType;
            Buffer.BlockCopy(meiData, 0, MessageImpl.Data.NetworkBytes, 1, meiData.Length);
        }

        public byte MeiType
        {
            get { return MessageImpl.Data.NetworkBytes[0]; }
            set { MessageImpl.Data.NetworkBytes[0] = value; }
        }

        public byte[] MeiData
        {
            get
            {
                var networkMeiData = MessageImpl.Data.NetworkBytes;
                var meiData = new byte[networkMeiData.Length - 1];
                Buffer.BlockCopy(networkMeiData, 1, meiData, 0, meiData.Length);
                return meiData;
            }
            set
            {
                // The setter copies into the existing buffer without resizing, so the value must
                // be no longer than the current data.
                Buffer.BlockCopy(value, 0, MessageImpl.Data.NetworkBytes, 1, value.Length);
            }
        }

        public override int MinimumFrameSize
        {
            get { return 3; } // function code (1) + MeiType (1) + min length of MeiData (1)
        }

        public void ValidateResponse(IModbusMessage response)
        {
            /* Nothing to do here. MeiType and MeiData can be anything. */
        }

        protected override void InitializeUnique(byte[] frame)
        {
            MessageImpl.Data = new SimpleByteArray((byte) (frame.Length - 4));
            // Skips the first two frame bytes and leaves out the last two: a 9-byte frame gives a
            // 5-byte payload, the MEI type plus four data bytes.
            Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, frame.Length - 4);
        }
    }
}
