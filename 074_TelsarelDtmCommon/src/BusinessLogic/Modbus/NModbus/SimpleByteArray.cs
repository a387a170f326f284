/*
 * Fixed-size byte buffer used as message data, sized once at construction and reporting that size
 * as ByteCount.
 */
using Modbus.Data;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
	internal class SimpleByteArray : IModbusMessageDataCollection
	{
		public SimpleByteArray(byte byteCount)
		{
			NetworkBytes = new byte[byteCount];
		}

		public byte[] NetworkBytes { get; private set; }

		public byte ByteCount
		{
			get
			{
				return (byte)NetworkBytes.Length;
			}
		}
	}
}
