/*
 * Keeps the eight protocol-control bits of a CANopen gateway header in a BitArray and packs them
 * into one byte. Each flag property reads or writes one array slot. Slot i becomes byte bit (7 -
 * i), so slot 0 is the most significant bit. Slots 3 and 4 have no property and stay 0.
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

        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag", Justification = "Use the CANopen name.")]
        public bool ExtendFlag
        {
            get
            {
                return myProtocolControl[0];
            }

            set
            {
                myProtocolControl[0] = value;
            }
        }

        public bool ExtendProtocolControl
        {
            get
            {
                return myProtocolControl[1];
            }

            set
            {
                myProtocolControl[1] = value;
            }
        }

        public bool CounterByte
        {
            get
            {
                return myProtocolControl[2];
            }

            set
            {
                myProtocolControl[2] = value;
            }
        }

        public bool NetworkIdOption
        {
            get
            {
                return myProtocolControl[5];
            }

            set
            {
                myProtocolControl[5] = value;
            }
        }

        public bool EncodedDataOption
        {
            get
            {
                return myProtocolControl[6];
            }

            set
            {
                myProtocolControl[6] = value;
            }
        }

        /// <summary>
        /// AccessFlag in slot 7 is the least significant bit. CanOpenFrame sets it for SDO
        /// downloads and clears it for uploads.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flag", Justification = "Use the CANopen name.")]
        public bool AccessFlag
        {
            get
            {
                return myProtocolControl[7];
            }

            set
            {
                myProtocolControl[7] = value;
            }
        }

        internal ushort Control
        {
            get { return SetBit(); }
        }

        /// <summary>
        /// Gets the Protocol control character as byte.
        /// </summary>
        /// <returns>Protocol control character as byte.</returns>
        public byte GetByte()
        {
            // Example: a download with encoded data sets AccessFlag (0x01) and EncodedDataOption
            // (0x02), giving 0x03; an upload with encoded data gives 0x02.
            SetBit();
            return (byte)(Control & 0xff);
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
            ushort bitNumber = 0;
            for (int i = 0; i < myProtocolControl.Length; i++)
            {
                if (myProtocolControl[i])
                {
                    // Math.Pow returns a double, which is converted to UInt16. All eight slots
                    // together sum to at most 0xFF, so the value always fits in one byte.
                    bitNumber += Convert.ToUInt16(Math.Pow(2, (7 - i)));
                }
            }

            return bitNumber;
        }
    }
}
