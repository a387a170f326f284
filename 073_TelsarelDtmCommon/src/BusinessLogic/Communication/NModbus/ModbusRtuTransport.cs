/*
 * Builds Modbus RTU frames from the slave address, the protocol data unit and a CRC, and turns
 * received frames into message objects. A frame whose function code byte is above 128 becomes a
 * slave exception response, and while CheckFrame is on, a frame whose CRC does not match is
 * rejected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Modbus.Message;
using Modbus.Utility;
using Unme.Common;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    internal class ModbusRtuTransport
    {
        #region Fields

        /// <summary>
        /// On by default, so CreateResponse verifies CRCs unless a caller turns this off.
        /// </summary>
        private bool _checkFrame = true;

#endregion

        public bool CheckFrame
        {
            get { return _checkFrame; }
            set { _checkFrame = value; }
        }

    #region Methods

        /// <summary>
        /// Converts this instance to its equivalent ModbusRTU representation.
        /// </summary>
        internal byte[] BuildMessageFrame(IModbusMessage message)
        {
            // [LIST OF BYTES COMPRISING THE PDU]
            var messageFrame = new List<byte> { message.SlaveAddress };
            messageFrame.AddRange(message.ProtocolDataUnit);

            // [16 BIT CRC CODE]
            messageFrame.AddRange(ModbusUtility.CalculateCrc(message.MessageFrame));

            return messageFrame.ToArray();
        }

        /// <summary>
        /// Reads the response from the slave unit.
        /// </summary>
        /// <returns>Message response</returns>
        internal IModbusMessage CreateResponse<T>(byte[] frame) where T : IModbusMessage, new()
        {
            IModbusMessage response;
            // frame[1] is the function code. An exception reply to function 0x2B comes back as
            // 0xAB (171) and is parsed as SlaveExceptionResponse, while a code of exactly 128
            // still goes to T.
            if (frame[1] > 128)
            {
                response = ModbusMessageFactory.CreateModbusMessage<SlaveExceptionResponse>(frame);
            }
            else
            {
                response = ModbusMessageFactory.CreateModbusMessage<T>(frame);
            }

            if (CheckFrame && !ChecksumsMatch(response, frame))
            {
                throw new IOException(string.Format(CultureInfo.InvariantCulture, "Checksums failed to match {0} != {1}", SequenceUtility.Join(response.MessageFrame, ", "), SequenceUtility.Join(frame, ", ")));
            }

            return response;
        }

        private bool ChecksumsMatch(IModbusMessage message, byte[] messageFrame)
        {
            // The received CRC is the last two bytes of the frame, and the expected CRC is
            // recomputed from the parsed message's own frame. Both go through BitConverter the
            // same way, so byte order cancels out of the comparison.
            var checksum = BitConverter.ToUInt16(messageFrame, messageFrame.Length - 2);
            var expectedChecksum = BitConverter.ToUInt16(ModbusUtility.CalculateCrc(message.MessageFrame), 0);
            return checksum == expectedChecksum;
        }

    #endregion
    }
}
