namespace Cynorix.Communication.Dnp3
{
	using System.Runtime.Serialization;
	using System.Runtime.Serialization;

	/// <summary>
	/// The datatype for control analog point command
	/// </summary>
	[DataContract]
	public class Dnp3ControlAnalogPointRequest : Dnp3ControlPointRequest
	{
		/// <summary>
		/// Get or set the value of the point to control
		/// </summary>
		[DataMember]
		public double PointValue { get; set; }

		/// <summary>
		/// Get or set the datatype of the point to control
		/// </summary>
		[DataMember]
		public Dnp3AnalogType AnalogType { get; set; }
	}
}
