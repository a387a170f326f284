/*
 * Frames outgoing Modbus RTU messages and turns received frames back into messages.
 * BuildMessageFrame sends slave address, PDU, then the CRC of the message frame. CreateResponse
 * picks the message type from the function code byte. While CheckFrame is set, it then compares
 * the frame's last two bytes with a CRC recomputed from the parsed message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Modbus.Message;
using Modbus.Utility;
using Unme.Common;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus.NModbus
{
	internal class ModbusRtuTransport
	{
		/// <summary>
		/// On by default, so every parsed response is CRC-checked unless a caller turns this off.
		/// </summary>
		private bool _checkFrame = true;

		public bool CheckFrame
		{
			get
			{
				return _checkFrame;
			}
			set
			{
				_checkFrame = value;
			}
		}

		internal byte[] BuildMessageFrame(IModbusMessage message)
		{
			var buildMessageFrame = new List<byte> { message.SlaveAddress };
			buildMessageFrame.AddRange(message.ProtocolDataUnit);
			buildMessageFrame.AddRange(ModbusUtility.CalculateCrc(message.MessageFrame));
			return buildMessageFrame.ToArray();
		}

		internal IModbusMessage CreateResponse<T>(byte[] frame) where T : IModbusMessage, new()
		{
			IModbusMessage message;
			// check for slave exception response, the function code will be the request response OR 0x80
			if (frame[1] > 128)
			{
				message = ModbusMessageFactory.CreateModbusMessage<SlaveExceptionResponse>(frame);
			}
			else
			{
				message = ModbusMessageFactory.CreateModbusMessage<T>(frame);
			}

			// Parsing happens first because the expected CRC is computed over the parsed message's
			// frame, not over the raw bytes.
			if (CheckFrame && !ChecksumsMatch(message, frame))
			{
				throw new IOException(string.Format(CultureInfo.InvariantCulture, "Checksums failed to match {0} != {1}", message.MessageFrame.Join(", "), frame.Join(", ")));
			}

			return message;
		}

		private bool ChecksumsMatch(IModbusMessage message, byte[] messageFrame)
		{
			// Both values go through BitConverter in the host byte order, so equality means the
			// two CRC bytes match in sequence.
			var checksum = BitConverter.ToUInt16(messageFrame, messageFrame.Length - 2);

			var expectedChecksum = BitConverter.ToUInt16(ModbusUtility.CalculateCrc(message.MessageFrame), 0);
			return checksum == expectedChecksum;
		}
	}
}
