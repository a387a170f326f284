using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Modbus.Data;
using Modbus.Message;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus
{
    /// <summary>
    /// The data layout is [0] MEI type, [1] read device ID code, [2] conformity level, [3]
    /// more-follows flag, [4] next object id, [5] object count. From [6] on, each object is id,
    /// length, value.
    /// </summary>
    internal class ReadDeviceIdentificationResponse : ModbusMessageWithData<SimpleByteArray>, IModbusMessage
    {
        internal class IdentificationObject
        {
            public byte ObjectId { get; set; }
            public byte ObjectLength { get; set; }
            public byte[] ObjectValue { get; set; }
        }

        public ReadDeviceIdentificationResponse()
        {
            // Holds only 3 bytes until InitializeUnique replaces the data, so the accessors
            // reading index 3 and above throw on a fresh instance.
            MessageImpl.Data = new SimpleByteArray(3);
            MessageImpl.Data.NetworkBytes[0] = 14;  // MEI Type (1 byte)
            MessageImpl.Data.NetworkBytes[1] = 1;   // ReadDevIdCode (1 byte)
        }

        /// <summary>
        /// Minimum required size of the Modbus frame.
        /// </summary>
        public override int MinimumFrameSize
        {
            get { return 3; }
        }

        public byte ReadDeviceIdCode
        {
            get { return MessageImpl.Data.NetworkBytes[1]; }
        }

        public byte ConformityLevel
        {
            get { return MessageImpl.Data.NetworkBytes[2]; }
        }

        /// <summary>
        /// It indicates whether or not more information is available
        /// We only receive this, never set it
        /// </summary>
        public bool MoreFollows
        {
            // Only 0xFF counts as more follows; every other value reads as false.
            get { return MessageImpl.Data.NetworkBytes[3] == 0xFF; }
        }

        public byte NextObjectId
        {
            get { return MessageImpl.Data.NetworkBytes[4]; }
        }

        public byte NumberOfObjects
        {
            get { return MessageImpl.Data.NetworkBytes[5]; }
        }

        /// <summary>
        /// Gets the identification objects contained in the response.
        /// </summary>
        public IEnumerable<IdentificationObject> Objects { get { return CreateListOfObjects().ToArray(); } }
        
        /// <summary>
        /// This is a private helper method that returns an enumerable over the objects in the response
        /// </summary>
        /// <returns></returns>
        private IEnumerable<IdentificationObject> CreateListOfObjects()
        {
            // Objects start after the 6 header bytes.
            byte[] data = MessageImpl.Data.NetworkBytes.Skip(6).ToArray();
            var numberOfObjects = NumberOfObjects;

            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                // The loop count comes from the header, not from the data length. On truncated
                // data, ReadByte's -1 becomes 255 and Read fills fewer bytes, leaving the rest
                // zero.
                for (int i = 0; i < numberOfObjects; i++)
                {
                    var identificationObject = new IdentificationObject();
                    identificationObject.ObjectId = (byte)memoryStream.ReadByte();
                    identificationObject.ObjectLength = (byte)memoryStream.ReadByte();
                    identificationObject.ObjectValue = new byte[identificationObject.ObjectLength];
                    memoryStream.Read(identificationObject.ObjectValue, 0, identificationObject.ObjectLength);

                    // The iterator is lazy. Objects materialises it with ToArray, so the stream is
                    // disposed before callers see the objects.
                    yield return identificationObject;
                }
            }
        }

        protected override void InitializeUnique(byte[] frame)
        {
            var msgLen = frame.Length;
            // Example: a 12-byte frame gives 8 data bytes, header included, copied from index 2.
            // Frames over 259 bytes wrap the byte-cast size, and the copy then throws.
            MessageImpl.Data = new SimpleByteArray((byte)(msgLen - 4)); //Remove bytes for slave-id, function code and crc
            Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, msgLen - 4);
        }
    }
}
