namespace Cynorix.Communication.Dnp3
{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Quality Flags for Dnp3 communication and point I/O
	/// </summary>
	[Flags]
	[DataContract]
	public enum Dnp3PointFlag
	{
		/// <summary>
		/// Online
		/// </summary>
		[EnumMember]
		Online = 1,

		/// <summary>
		/// Restart
		/// </summary>
		[EnumMember]
		Restart = 2,

		/// <summary>
		/// Communications Lost
		/// </summary>
		[EnumMember]
		CommsLost = 4,

		/// <summary>
		/// Remote Forced - See 0x48 object group and index 7 device profile object
		/// </summary>
		[EnumMember]
		RemoteForced = 8,

		/// <summary>
		/// Local Forced - See 0x48 object group and index 7 device profile object
		/// </summary>
		[EnumMember]
		LocalForced = 16,

		/// <summary>
		/// Chatter Filter - Indicates an excessive rate of data changes
		/// </summary>
		[EnumMember]
		Chatter = 32,

		/// <summary>
		/// Analog counter flag - Indicates data values rollover to low order
		/// </summary>
		[EnumMember]
		Rollover = 64,

		/// <summary>
		/// Used in connection with referenced data
		/// </summary>
		[EnumMember]
		ReferenceCheck = 128,
	}

	/// <summary>
	/// The class types for point data
	/// </summary>
	[DataContract]
	public enum Dnp3PointClass
	{
		/// <summary>
		/// Class 0 is first with value 0, so the numbering of the class members is 0 to 3 and an
		/// unset field reads as Class0.
		/// </summary>
		[EnumMember]
		Class0 = 0,
		[EnumMember]
		Class1,
		[EnumMember]
		Class2,
		[EnumMember]
		Class3,
	}

	/// <summary>
	/// The point types of point data
	/// </summary>
	[DataContract]
	public enum Dnp3PointType
	{
		/// <summary>
		/// Values are set explicitly and not in declaration order, so inserting a member needs a
		/// fresh number rather than relying on position.
		/// </summary>
		[EnumMember]
		None = 0,
		[EnumMember]
		String = 1,
		[EnumMember]
		BinaryIn = 5,
		[EnumMember]
		BinaryOut = 6,
		[EnumMember]
		AnalogIn = 2,
		[EnumMember]
		AnalogOut = 3,
		[EnumMember]
		Counter = 4,
	}

	/// <summary>
	/// Dnp3 Control point analog types
	/// </summary>
	[DataContract]
	public enum Dnp3AnalogType
	{
		/// <summary>
		/// None value for default AO command
		/// </summary>
		[EnumMember]
		None = 0,
		/// <summary>
		/// Integer16 analog output
		/// </summary>
		[EnumMember]
		Integer16 = 1,
		/// <summary>
		/// Integer32 analog output
		/// </summary>
		[EnumMember]
		Integer32 = 2,
		/// <summary>
		/// Float analog output
		/// </summary>
		[EnumMember]
		Float = 3,
		/// <summary>
		/// Double analog output
		/// </summary>
		[EnumMember]
		Double = 4
	};

	/// <summary>
	/// Dnp3 Control relay operation types
	/// </summary>
	[DataContract]
	public enum Dnp3CrobType
	{
		/// <summary>
		/// Null non operation. In the request direction this type of CROB shall be considered
		/// an error returned for the corresponding status flag of the CROB record.
		/// </summary>
		[EnumMember]
		Null = 0,
		/// <summary>
		/// Pulse the output classification for controlling the type of output
		/// primary used for switching contract coil control to close or open.
		/// </summary>
		[EnumMember]
		PulseOn = 1,
		/// <summary>
		/// Pulse the output classification for controlling the type of output
		/// primary used for switching contract coil control to close or open.
		/// </summary>
		[EnumMember]
		PulseOff = 2,
		/// <summary>
		/// May support the pulse command. Closes the master switch contacts and
		/// latches them closed until lath_off command has been received
		/// </summary>
		[EnumMember]
		LatchOn = 3,
		/// <summary>
		/// May support the pulse command. Opens the master switch contacts and
		/// latch-off command has been received.
		/// </summary>
		[EnumMember]
		LatchOff = 4,
		/// <summary>
		/// This is a special control for trip and close coil distributed control
		/// applications. Optional
		/// </summary>
		[EnumMember]
		Queue = 5,
		/// <summary>
		/// This control clears the events in a queue-based control. Optional
		/// </summary>
		[EnumMember]
		Clear = 6,
		/// <summary>
		/// A queue operation not supported by CROB function with master control.
		/// </summary>
		[EnumMember]
		PairedClose = 7,
		/// <summary>
		/// A queue operation not supported by CROB without the addition of master
		/// control.
		/// </summary>
		[EnumMember]
		PairedTrip = 8,
	};

	/// <summary>
	/// Qualifier data
	/// </summary>
	[DataContract]
	public enum Dnp3Qualifier
	{
		/// <summary>
		/// Zero is QUAL_16BIT_FREE_FORMAT, which is therefore what a request gets when no qualifier
		/// is set.
		/// </summary>
		[EnumMember]
		QUAL_16BIT_FREE_FORMAT = 0,
		[EnumMember]
		QUAL_16BIT_INDEX = 1,
		[EnumMember]
		QUAL_16BIT_INDEX_8BITQ = 2,
		[EnumMember]
		QUAL_16BIT_LIMITED_QTY = 3,
		[EnumMember]
		QUAL_16BIT_START_STOP = 4,
		[EnumMember]
		QUAL_8BIT_FREE_FORMAT = 5,
		[EnumMember]
		QUAL_8BIT_INDEX = 6,
		[EnumMember]
		QUAL_8BIT_LIMITED_QTR = 7,
		[EnumMember]
		QUAL_8BIT_START_STOP = 8,
		[EnumMember]
		QUAL_ALL_POINTS = 9,
	}

	/// <summary>
	/// Function code
	/// </summary>
	[DataContract]
	public enum Dnp3FunctionCode
	{
		/// <summary>
		/// Explicit values keep these members tied to fixed codes, so reordering them leaves the
		/// numbers unchanged.
		/// </summary>
		[EnumMember]
		Confirm          = 0x00,
		[EnumMember]
		Read             = 0x01,
		[EnumMember]
		Write            = 0x02,
		[EnumMember]
		Select           = 0x03,
		[EnumMember]
		Operate          = 0x04,
		[EnumMember]
		DirectOp         = 0x05,
		[EnumMember]
		DirectOpNoAck    = 0x06,
		[EnumMember]
		Freeze           = 0x07,
		[EnumMember]
		FreezeNoAck      = 0x08,
		[EnumMember]
		FreezeClear      = 0x09,
		[EnumMember]
		FreezeClearNoAck = 0x0A,
		[EnumMember]
		FreezeTime       = 0x0B,
		[EnumMember]
		FreezeTimeNoAck  = 0x0C,
		[EnumMember]
		ColdRestart      = 0x0D,
		[EnumMember]
		WarmRestart      = 0x0E,
	}

	/// <summary>
	/// The data type of point data
	/// </summary>
	[DataContract]
	public enum Dnp3DataType
	{
		/// <summary>
		/// No explicit values: Short is 0 and the others count up by declaration order, so adding
		/// or reordering members changes the numbers of those after it.
		/// </summary>
		[EnumMember]
		Short,
		[EnumMember]
		Int,
		[EnumMember]
		Long,
		[EnumMember]
		Byte,
		[EnumMember]
		UShort,
		[EnumMember]
		UInt,
		[EnumMember]
		ULong,
		[EnumMember]
		Float,
		[EnumMember]
		Double,
		[EnumMember]
		DateTime,
		[EnumMember]
		String,
		[EnumMember]
		Bool,
	}

	/// <summary>
	/// Status of a command response
	/// </summary>
	[DataContract]
	public enum Dnp3ResponseStatus
	{
		/// <summary>
		/// The command was successful
		/// </summary>
		[EnumMember]
		Success,
		/// <summary>
		/// This is an interim message that acknowledges receipt of a command.  Another message shall be sent when the command's final status is determined.
		/// </summary>
		[EnumMember]
		Intermediate,
		/// <summary>
		/// Command failure
		/// </summary>
		[EnumMember]
		Failure,
		/// <summary>
		/// A specified application layer parameter did not match an expected value
		/// this example is if the function code in the received structure does not match the transmitted function code.
		/// </summary>
		[EnumMember]
		Mismatch,
		/// <summary>
		/// Other status codes
		/// </summary>
		[EnumMember]
		StatusCode,
		/// <summary>
		/// Internal device indications have not completed
		/// </summary>
		[EnumMember]
		IIN,
		/// <summary>
		/// This is a final status message indicating that in interim message was sent but not final result was reported in a timely fashion.
		/// </summary>
		[EnumMember]
		Timeout,
		/// <summary>
		/// The command transaction was cancelled by the user.
		/// </summary>
		[EnumMember]
		Cancelled,
		/// <summary>
		/// The command is being denied because a select operation was required by the device before this command can be operated
		/// </summary>
		[EnumMember]
		NoSelect,
		/// <summary>
		/// The command could not be sent to the device because of formatting errors
		/// </summary>
		[EnumMember]
		FormatError,
		/// <summary>
		/// A feature of the DNP3 protocol that was used in the command is not supported by the designated device.
		/// </summary>
		[EnumMember]
		NotSupported,
		/// <summary>
		/// The function is already has an operation in progress
		/// </summary>
		[EnumMember]
		AlreadyActive,
		/// <summary>
		/// The command is being denied by the DNP3 master due to the state of the DNP3 hardware interface port
		/// </summary>
		[EnumMember]
		HardwareError,
		/// <summary>
		/// The command is being denied because the DNP3 device is in local control mode and is not accepting remote commands
		/// </summary>
		[EnumMember]
		Local,
		/// <summary>
		/// The count of objects in the received control point request exceeds the supported amount
		/// </summary>
		[EnumMember]
		TooManyObjects,
		/// <summary>
		/// The received command is not authorized by the device
		/// </summary>
		[EnumMember]
		NotAuthorized,
		/// <summary>
		/// The device was unable to process the command  due to a lack of some internal resource
		/// </summary>
		[EnumMember]
		ProcessingLimited,
		/// <summary>
		/// The command contains an index value that is out of range
		/// </summary>
		[EnumMember]
		OutOfRange,
		/// <summary>
		/// Reserved status code value
		/// </summary>
		[EnumMember]
		Reserved,
		/// <summary>
		/// The device is not participating in control happening (typically part of a multi-outstation operation)
		/// </summary>
		[EnumMember]
		NonParticipating,
		/// <summary>
		/// The DNP3 stack is reporting some other condition that may also be logged
		/// </summary>
		[EnumMember]
		Undefined,
	}
}
