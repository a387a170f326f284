/*
 * Builds the variable-length header that comes before each SDO request. It starts with the control
 * byte from ProtocolControl and a reserved zero byte, then adds one byte for each enabled option,
 * always in the order counter, network id, encoded data.
 */
using System.Collections.Generic;
using Telsarel.CANopen.DataTypes.Communication;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    internal class ProtocolOptionFields : IProtocolOptionFields
    {
        private IProtocolControl protocolControl;

        public ProtocolOptionFields()
        {
            protocolControl = new ProtocolControl();
            this.Initialize();
        }

        public ProtocolControl ProtocolControl
        {
            get { return protocolControl as ProtocolControl; }
            set { protocolControl = value; }
        }

        public byte CounterByte
        {
            get;
            set;
        }

        public byte NetworkId
        {
            get;
            set;
        }

        public CanOpenDefinitions.EncodedData EncodedData
        {
            get;
            set;
        }

        public IEnumerable<byte> GetHeader()
        {
            var header = new List<byte>();
            header.Add(protocolControl.GetByte());
            header.Add(CanOpenDefinitions.ReservedField);
            // The counter is written before it is incremented, so successive headers carry 0, 1,
            // 2; in an unchecked context it wraps from 255 back to 0.
            if (protocolControl.CounterByte)
            {
                header.Add(CounterByte++);
            }

            if (protocolControl.NetworkIdOption)
            {
                header.Add(NetworkId);
            }

            if (protocolControl.EncodedDataOption)
            {
                header.Add((byte)EncodedData);
            }

            return header;
        }

        private void Initialize()
        {
            // A header carries a zero counter, a zero network id and Unsigned8 until callers set
            // other values.
            CounterByte = CanOpenDefinitions.Empty;
            NetworkId = CanOpenDefinitions.Empty;
            EncodedData = CanOpenDefinitions.EncodedData.Unsigned8;
        }
    }
}
