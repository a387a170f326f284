using System;
using Modbus.Data;
using Modbus.Message;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    /// <summary>
    /// The parameterless constructor lets the message factory build an instance from a frame.
    /// </summary>
    internal class PrivateRequestResponse : ModbusMessageWithData<SimpleByteArray>, IModbusMessage
    {
        public PrivateRequestResponse() { }

        public PrivateRequestResponse(byte functionCode, byte slaveAddress, SimpleByteArray data)
            : base(slaveAddress, functionCode)
        {
            Data = data;
        }

        #region Public Methods

        /// <summary>
        /// Minimum required size of the Modbus frame.
        /// </summary>
        public override int MinimumFrameSize
        {
            // 6 bytes means at least 2 data bytes after slave, function code and CRC.
            get { return 6; }
        }

        #endregion

        protected override void InitializeUnique(byte[] frame)
        {
            if (frame.Length < MinimumFrameSize)
            {
                throw new FormatException("Message frame does not contain enough bytes.");
            }

            FunctionCode = frame[1];

            //The Data can contain a minimum of four bytes and a maximum of 108 byte, so I must substract 0x04 bytes to get the correct size
            Data = new SimpleByteArray((byte)(frame.Length - 4));
            // Example: a 10-byte frame gives 6 data bytes copied from index 2.
            Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, frame.Length - 4);
        }
    }
}
