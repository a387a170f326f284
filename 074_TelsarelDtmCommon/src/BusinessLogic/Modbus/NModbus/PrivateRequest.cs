/*
 * Wraps any function code and payload as a Modbus request. The constructor takes the function code
 * from data[0]. InitializeUnique rebuilds the same shape from a received frame, dropping the
 * address, the function code and the two CRC bytes.
 */
using System;
using System.Linq;
using System.Net;
using Modbus.Message;
using Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus.NModbus
{
	internal class PrivateRequest : ModbusMessageWithData<SimpleByteArray>, IModbusRequest
	{
		public PrivateRequest(byte slaveAddress, byte[] data)
			: base(slaveAddress, data[0])
		{
			// For example, data {0x41, 1, 2} gives function code 0x41 and data bytes {1, 2}. An
			// empty array fails at data[0] in the base call.
			Data = new SimpleByteArray((byte)(data.Length - 1));
			Buffer.BlockCopy(data, 1, MessageImpl.Data.NetworkBytes, 0, data.Length - 1);
		}

		public override int MinimumFrameSize
		{
			get
			{
				return 4;
			}
		}

		public void ValidateResponse(IModbusMessage response)
		{
		}

		protected override void InitializeUnique(byte[] frame)
		{
			if (frame.Length < MinimumFrameSize)
			{
				throw new FormatException("Message frame does not contain enough bytes.");
			}

			FunctionCode = frame[1];

			// The frame holds address, function code, data, then two CRC bytes, so a 7-byte frame
			// gives 3 data bytes taken from offsets 2 to 4.
			Data = new SimpleByteArray((byte)(frame.Count() - 4));
			Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, frame.Count() - 4);
		}
	}
}
