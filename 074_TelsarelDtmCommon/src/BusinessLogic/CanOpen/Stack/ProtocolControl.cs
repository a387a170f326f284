/*
 * Keeps the eight flag bits of the header control byte in a BitArray and packs them into a number
 * when asked. SetBit gives BitArray index i the weight 2^(7-i), so index 0 is the most significant
 * bit. The weights are ExtendFlag 0x80, ExtendProtocolControl 0x40, CounterByte 0x20,
 * NetworkIdOption 0x04, EncodedDataOption 0x02 and AccessFlag 0x01. Indexes 3 and 4 have no
 * property and stay clear.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    internal class ProtocolControl : IProtocolControl
    {
        private readonly BitArray myProtocolControl;

        internal ProtocolControl()
        {
            myProtocolControl = new BitArray(8);
            Initialize();
        }

        internal ushort Control
        {
            get
            {
                return SetBit();
            }
        }

        [SuppressMessage(
            "Microsoft.Naming",
            "CA1726:UsePreferredTerms",
            MessageId = "Flag",
            Justification = "Use the CANopen name.")]
        public bool ExtendFlag
        {
            get { return myProtocolControl[0x00]; }
            set { myProtocolControl[0x00] = value; }
        }

        public bool ExtendProtocolControl
        {
            get { return myProtocolControl[0x01]; }
            set { myProtocolControl[0x01] = value; }
        }

        public bool CounterByte
        {
            get { return myProtocolControl[0x02]; }
            set { myProtocolControl[0x02] = value; }
        }

        public bool NetworkIdOption
        {
            get { return myProtocolControl[0x05]; }
            set { myProtocolControl[0x05] = value; }
        }

        public bool EncodedDataOption
        {
            get { return myProtocolControl[0x06]; }
            set { myProtocolControl[0x06] = value; }
        }

        [SuppressMessage(
            "Microsoft.Naming",
            "CA1726:UsePreferredTerms",
            MessageId = "Flag",
            Justification = "Use the CANopen name.")]
        public bool AccessFlag
        {
            get { return myProtocolControl[0x07]; }
            set { myProtocolControl[0x07] = value; }
        }

        public byte GetByte()
        {
            SetBit();
            // The mask keeps the full value, since eight bits sum to at most 255; for example,
            // EncodedDataOption and AccessFlag set give 2 + 1 = 3.
            return (byte)(this.Control & (ushort)0xFF);
        }

        private void Initialize()
        {
            ExtendFlag = false;
            ExtendProtocolControl = false;
            CounterByte = false;
            NetworkIdOption = false;
            EncodedDataOption = false;
            AccessFlag = false;
        }

        private ushort SetBit()
        {
            ushort value = 0x00;
            // The value is recomputed from the bits on every call and never cached, so Control and
            // GetByte follow the current flags.
            for (int i = 0; i < myProtocolControl.Length; ++i)
            {
                if (myProtocolControl[i])
                {
                    value += Convert.ToUInt16(Math.Pow(2, 7 - i));
                }
            }

            return value;
        }
    }
}
