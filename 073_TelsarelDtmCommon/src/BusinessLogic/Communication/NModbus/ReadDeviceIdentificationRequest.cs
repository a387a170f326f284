using System;
using Modbus.Data;
using Modbus.Message;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    /// <summary>
    /// The data layout is [0] MEI type 14, [1] read device ID code, [2] object id.
    /// </summary>
    internal class ReadDeviceIdentificationRequest : ModbusMessageWithData<SimpleByteArray>, IModbusRequest
    {
        /// <summary>
        /// The parameterless constructor is used by the message factory. It starts with read device
        /// ID code 1.
        /// </summary>
        public ReadDeviceIdentificationRequest()
        {
            MessageImpl.Data = new SimpleByteArray(3);
            MessageImpl.Data.NetworkBytes[0] = 14; // MEI Type (1 byte)

            // the initial ReadDeviceIDCode = Basic
            MessageImpl.Data.NetworkBytes[1] = 1;
            
            // with no initial ObjectID set
        }

        /// <summary>
        /// The MEI type must be written before the setters run. readDeviceIdCode outside 1..4
        /// throws here.
        /// </summary>
        public ReadDeviceIdentificationRequest(byte slaveAddress, byte readDeviceIdCode, byte objectId)
            : base(slaveAddress, (byte)ModbusFunctionCodes.EncapsulatedInterfaceTransport)
        {
            MessageImpl.Data = new SimpleByteArray(3);
            MessageImpl.Data.NetworkBytes[0] = 14; // MEI Type (1 byte)

            ReadDeviceIdCode = readDeviceIdCode;
            ObjectId = objectId;
        }

        #region Public Methods

        /// <summary>
        /// Minimum required size of the Modbus frame.
        /// </summary>
        public override int MinimumFrameSize
        {
            get { return 5; }
        }

        /// <summary>
        /// Read Device ID code (1..3).
        /// If 4, the data byte contains a specific value of the object ID.
        /// </summary>
        public byte ReadDeviceIdCode
        {
            get
            {
                return MessageImpl.Data.NetworkBytes[1];
            }

            set
            {
                // Only 1..4 is accepted. 0 and values above 4 throw without changing the buffer.
                if (value == 0 || value > 4)
                    throw new ArgumentOutOfRangeException();

                MessageImpl.Data.NetworkBytes[1] = value;
            }
        }

        /// <summary>
        /// Object ID.
        /// Specifies individual object if read device ID code is 4 (byte 5).
        /// </summary>
        public byte ObjectId
        {
            get 
            { 
                return MessageImpl.Data.NetworkBytes[2]; 
            }

            set
            {
                MessageImpl.Data.NetworkBytes[2] = value;
            }
        }

        public void ValidateResponse(IModbusMessage response)
        {
            // The use of modbus over IP makes it impossible to validate in this way without making breaking changes to the DLL
        }

        #endregion

        protected override void InitializeUnique(byte[] frame)
        {
            ReadDeviceIdCode = frame[3];
            ObjectId = frame[4];
        }
    }
}
