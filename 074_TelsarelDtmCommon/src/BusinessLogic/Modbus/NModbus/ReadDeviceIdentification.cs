/*
 * Builds Modbus function 43 with MEI type 14 (Read Device Identification) requests and parses the
 * replies. A request's data is three bytes: MEI type, read device ID code and object ID. A
 * response's data keeps everything after address and function code, minus the CRC. It starts with
 * six header bytes: MEI type, code, conformity level, more-follows flag, next object ID and object
 * count. After the header come the objects, each stored as ID, length and value bytes, which
 * Objects decodes on demand.
 */
using System.Collections.Generic;
using System.Linq;
using Modbus.Message;
using Telsarel.Dtm.Common.BusinessLogic.Communication.NModbus;

namespace Telsarel.Dtm.Common.BusinessLogic.Modbus.NModbus
{
	
	internal class ReadDeviceIdentificationRequest : ModbusMessageWithData<SimpleByteArray>, IModbusRequest
	{
		/// <summary>
		/// Used when the message is built from a frame. The ID code defaults to 1 and ObjectId to 0
		/// until InitializeUnique overwrites them.
		/// </summary>
		public ReadDeviceIdentificationRequest()
		{
			// set the MEI type.
			MessageImpl.Data = new SimpleByteArray(3);
			MessageImpl.Data.NetworkBytes[0] = 14;
			MessageImpl.Data.NetworkBytes[1] = 1;
		}

		public ReadDeviceIdentificationRequest(byte slaveAddress, byte readDeviceIdCode, byte objectId)
			: base(slaveAddress, 43)
		{
			// set the MEI type.
			MessageImpl.Data = new SimpleByteArray(3);
			MessageImpl.Data.NetworkBytes[0] = 14;

			ReadDeviceIdCode = readDeviceIdCode;
			ObjectId = objectId;
		}

		public override int MinimumFrameSize
		{
			get
			{
				return 5;
			}
		}

		public byte ReadDeviceIdCode
		{
			get
			{
				return MessageImpl.Data.NetworkBytes[1];
			}
			set
			{
				// Only codes 1 to 4 are accepted. Setting 0 or anything above 4 throws, including
				// during frame parsing.
				if (value == 0 || value > 4)
					throw new System.ArgumentOutOfRangeException();
				MessageImpl.Data.NetworkBytes[1] = value;
			}
		}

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

		}

		protected override void InitializeUnique(byte[] frame)
		{
			// Offsets 0 to 2 hold address, function code and MEI type, so the two request fields
			// start at index 3.
			ReadDeviceIdCode = frame[3];
			ObjectId = frame[4];
		}
	}

	internal class ReadDeviceIdentificationResponse : ModbusMessageWithData<SimpleByteArray>, IModbusMessage
	{

		public ReadDeviceIdentificationResponse()
		{
			// set the MEI type.
			MessageImpl.Data = new SimpleByteArray(3);
			MessageImpl.Data.NetworkBytes[0] = 14;
			MessageImpl.Data.NetworkBytes[1] = 1;
		}

		public override int MinimumFrameSize
		{
			get
			{
				return 3;
			}
		}

		public byte ReadDeviceIdCode
		{
			get
			{
				return MessageImpl.Data.NetworkBytes[1];
			}
		}

		public byte ConformityLevel
		{
			get
			{
				return MessageImpl.Data.NetworkBytes[2];
			}
		}

		public bool MoreFollows
		{
			get
			{
				// Only 0xFF counts as more follows; every other byte reads as false.
				return MessageImpl.Data.NetworkBytes[3] == 0xFF;
			}
		}

		public byte NextObjectId
		{
			get
			{
				return MessageImpl.Data.NetworkBytes[4];
			}
		}

		public byte NumberOfObjects
		{
			get
			{
				return MessageImpl.Data.NetworkBytes[5];
			}
		}

		public IEnumerable<IdentificationObject> Objects
		{
			get
			{
				// ToArray runs the whole decode at once, so a truncated object list throws here
				// rather than partway through a caller's loop. Each access decodes again.
				return CreateListOfObjects().ToArray();
			}
		}

		private IEnumerable<IdentificationObject> CreateListOfObjects()
		{
			// Skips the six header bytes. For example, remaining bytes 00 03 41 42 43 give object
			// 0 with length 3 and value 41 42 43.
			var objectStream = MessageImpl.Data.NetworkBytes.Skip(6).ToArray();
			var numberOfObjects = NumberOfObjects;

			using (var objectData = new System.IO.MemoryStream(objectStream))
			{
				for (var i = 0; i < numberOfObjects; i++)
				{
					var objectId = objectData.ReadByte();
					var objectLength = objectData.ReadByte();
					// ReadByte returns -1 at the end of the stream, so the count in
					// NumberOfObjects promised more objects than the data holds.
					if (objectId < 0 || objectLength < 0)
					{
						throw new System.FormatException("Message frame does not contain enough bytes.");
					}

					var newObject = new IdentificationObject();
					newObject.ObjectId = (byte)objectId;
					newObject.ObjectLength = (byte)objectLength;
					newObject.ObjectValue = new byte[newObject.ObjectLength];
					// A short read means the declared object length runs past the end of the data.
					if (objectData.Read(newObject.ObjectValue, 0, newObject.ObjectLength) != newObject.ObjectLength)
					{
						throw new System.FormatException("Message frame does not contain enough bytes.");
					}
					yield return newObject;
				}
			}
		}

		protected override void InitializeUnique(byte[] frame)
		{
			var length_of_frame = frame.Length;
			// 2 leading bytes, 6 header bytes of the identification data and 2 checksum bytes
			if (length_of_frame < 10)
			{
				throw new System.FormatException("Message frame does not contain enough bytes.");
			}

			// SimpleByteArray takes its size as a byte, so a payload over 255 bytes cannot be
			// stored.
			if (length_of_frame - 4 > byte.MaxValue)
			{
				throw new System.FormatException("Message frame contains too many bytes.");
			}

			// For example, a 20-byte frame keeps 16 data bytes: frame bytes 2 to 17, leaving out
			// the CRC.
			MessageImpl.Data = new SimpleByteArray((byte)(length_of_frame - 4));
			System.Buffer.BlockCopy(frame, 2, MessageImpl.Data.NetworkBytes, 0, length_of_frame - 4);// 2 leading bytes: slave ID, function code 
		}

		/// <summary>
		/// One decoded identification object. When built by CreateListOfObjects, ObjectLength
		/// equals the length of ObjectValue.
		/// </summary>
		internal class IdentificationObject
		{
			public byte ObjectId { get; set; }
			public byte ObjectLength { get; set; }
			public byte[] ObjectValue { get; set; }
		}

	}
}
