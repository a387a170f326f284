namespace Cynorix.Datatypes.Dnp3
{
	using System.Runtime.Serialization;

	using Fdt;
	using Cynorix.Datatypes;

	using Cynorix.Communication.Dnp3;

	/// <summary>
	/// Implementation for the DNP3 Datatypes
	/// </summary>
	[DataContract]
	public enum Dnp3Datatype
	{
		/// <summary>
		/// Binary datatype
		/// </summary>
		[EnumMember]
		BSTRN,

		/// <summary>
		/// Visible datatype
		/// </summary>
		[EnumMember]
		VSTRN,

		/// <summary>
		/// 16 bit signed data
		/// </summary>
		[EnumMember]
		INT16,

		/// <summary>
		/// 32 bit signed data
		/// </summary>
		[EnumMember]
		INT32,

		/// <summary>
		/// 16 bit unsigned data
		/// </summary>
		[EnumMember]
		UINT16,

		/// <summary>
		/// 32 bit unsigned data
		/// </summary>
		[EnumMember]
		UINT32,

		/// <summary>
		/// 32 bit floating point data
		/// </summary>
		[EnumMember]
		FLT32,

		/// <summary>
		/// 64 bit floating point data
		/// </summary>
		[EnumMember]
		FLT64,
	}
}
