/*
 * Carries the reply to a PrivateRequest as a function code and raw data bytes. It is filled either
 * directly or from a received frame.
 */
using System;
using Modbus.Message;
using Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus.NModbus
{
	internal class PrivateRequestResponse : ModbusMessageWithData<SimpleByteArray>, IModbusMessage
	{
		/// <summary>
		/// Lets the type satisfy the new() constraint of CreateResponse&lt;T&gt;, which then fills
		/// it from a frame.
		/// </summary>
		public PrivateRequestResponse()
		{
		}

		public PrivateRequestResponse(byte functionCode, byte slaveAddress, SimpleByteArray data)
			: base(slaveAddress, functionCode)
		{
			Data = data;
		}

		public override int MinimumFrameSize
		{
			get
			{
				return 6;
			}
		}

		protected override void InitializeUnique(byte[] frame)
		{
			if (frame.Length < MinimumFrameSize)
			{
				throw new FormatException("Message frame does not contain enough bytes.");
			}

			FunctionCode = frame[1];

			// Keeps everything between the function code and the two CRC bytes, so an 8-byte frame
			// yields 4 data bytes.
			Data = new SimpleByteArray((byte)(frame.Length - 4));
			Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, frame.Length - 4);
		}
	}
}
