// Stand-in for Modbus.Data.ModbusMessage, the NModbus base of a Modbus message (frame = slave address + PDU; a derived class reads its own part of a received frame) (only what the parts call).
using System;
using System.Linq;
using Modbus.Message;

namespace Modbus.Data
{
    public abstract class ModbusMessage : IModbusMessage
    {
        protected ModbusMessage()
        {
            MessageImpl = new ModbusMessageImpl();
        }

        protected ModbusMessage(byte slaveAddress, byte functionCode)
            : this()
        {
            SlaveAddress = slaveAddress;
            FunctionCode = functionCode;
        }

        public ModbusMessageImpl MessageImpl { get; private set; }

        public byte SlaveAddress
        {
            get { return MessageImpl.SlaveAddress; }
            set { MessageImpl.SlaveAddress = value; }
        }

        public byte FunctionCode
        {
            get { return MessageImpl.FunctionCode; }
            set { MessageImpl.FunctionCode = value; }
        }

        public byte[] ProtocolDataUnit => MessageImpl.ProtocolDataUnit;

        public byte[] MessageFrame => new[] { SlaveAddress }.Concat(ProtocolDataUnit).ToArray();

        public abstract int MinimumFrameSize { get; }

        public void Initialize(byte[] frame)
        {
            if (frame == null)
            {
                throw new ArgumentNullException(nameof(frame));
            }

            if (frame.Length < MinimumFrameSize)
            {
                throw new FormatException("Message frame does not contain enough bytes.");
            }

            SlaveAddress = frame[0];
            FunctionCode = frame[1];
            InitializeUnique(frame);
        }

        protected abstract void InitializeUnique(byte[] frame);
    }
}
