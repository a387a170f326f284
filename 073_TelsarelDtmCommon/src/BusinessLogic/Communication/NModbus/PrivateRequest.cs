using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Modbus.Data;
using Modbus.Message;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    /// <summary>
    /// Private modbus request message.
    /// </summary>
    internal class PrivateRequest : ModbusMessageWithData<SimpleByteArray>, IModbusRequest
    {
        /// <summary>
        /// data[0] is the function code and the rest is the payload. data needs at least one byte,
        /// and the payload is limited to 255 bytes by the byte cast.
        /// </summary>
        public PrivateRequest(byte slaveAddress, byte[] data)
            : base(slaveAddress, data[0])
        {
            Data = new SimpleByteArray((byte)(data.Length - 1));

            Buffer.BlockCopy(data, 1, MessageImpl.Data.NetworkBytes, 0, data.Length - 1);
        }
        #region Public Methods

        /// <summary>
        /// Minimum required size of the Modbus frame.
        /// </summary>
        public override int MinimumFrameSize
        {
            // 4 bytes covers slave, function code and CRC, so an empty payload is accepted.
            get { return 4; }
        }

        #endregion

        protected override void InitializeUnique(byte[] frame)
        {
            if (frame.Length < MinimumFrameSize)
            {
                throw new FormatException("Message frame does not contain enough bytes.");
            }

            // The function code is taken from the frame, so any code is accepted.
            FunctionCode = frame[1];

            //The Data can contain a minimum of three bytes and a maximum of 110 byte, so I must substract 0x04 bytes to get the correct size
            Data = new SimpleByteArray((byte)(frame.Count() - 4));
            // Example: a 9-byte frame gives 5 data bytes copied from index 2.
            Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, frame.Count() - 4);
        }

        public void ValidateResponse(IModbusMessage response)
        {
        }
    }
}
