namespace Cynorix.Dtm.IO.Dnp3
{
	using System;
	using System.Runtime.Serialization;
	using Cynorix.Datatypes;
	using Cynorix.Dtm;
	using Fdt;
	using Cynorix.Datatypes.Dnp3;
	using Cynorix.Datatypes;
	using Cynorix.Datatypes.Dnp3;

	/// <summary>
	/// Identification and IECDatatype mapping for double analog DNP3 signals
	/// </summary>
	[DataContract]
	public class Dnp3IOSignalInfo : ProtocolIOSignalInfo
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Dnp3IOSignalInfo()
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dataType">The datatype of the I/O signal</param>
		public Dnp3IOSignalInfo(Dnp3DatatypeInfo dataType)
		{
			// The argument is stored without a null check; a null surfaces later when the IEC
			// datatype is requested.
			this.DatatypeInfo = dataType;
		}

		/// <summary>
		/// Get or set the datatype of the I/O signal
		/// </summary>
		[DataMember(IsRequired = true)]
		public Dnp3DatatypeInfo DatatypeInfo { get; set; }

		/// <summary>
		/// Get the plant network datatype for the double analog I/O signal
		/// </summary>
		/// <returns>Plant network datatype</returns>
		protected override IECDatatype GetIECDatatype()
		{
			// DatatypeInfo can be null when the parameterless constructor was used or the property
			// was cleared, so it is checked before the switch.
			if (this.DatatypeInfo == null)
			{
				throw new VerifyException("DatatypeInfo property is marked as required but is null!");
			}

			// Every Dnp3Datatype member maps to one IEC type: both string forms to String, 16 and
			// 32 bit integers keep signedness, FLT32 to REAL and FLT64 to LREAL.
			switch (this.DatatypeInfo.Datatype)
			{
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.BSTRN:
					return IECDatatype.String;
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.VSTRN:
					return IECDatatype.String;
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.INT16:
					return IECDatatype.INT;
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.INT32:
					return IECDatatype.DINT;
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.UINT16:
					return IECDatatype.UINT;
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.UINT32:
					return IECDatatype.UDINT;
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.FLT32:
					return IECDatatype.REAL;
				case Cynorix.Datatypes.Dnp3.Dnp3Datatype.FLT64:
					return IECDatatype.LREAL;
				// A Dnp3Datatype member added later without a case here throws instead of
				// returning a wrong type.
				default:
					throw new VerifyException("DatatypeInfo property can not be mapped to IEC datatype!");
			}
		}
	}
}
