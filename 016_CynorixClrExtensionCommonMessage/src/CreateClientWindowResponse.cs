using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Message structure defining a response to a <see cref="CreateClientWindowRequest"/>.
	/// </summary>
	[DataContract]
	public class CreateClientWindowResponse : TransporterResponse
	{
		/// <summary>
		/// Gets or sets the window handle (windows / Win32 specific).
		/// </summary>
		[DataMember(IsRequired = true)]
		public long WindowHandle { get; set; }
	}
}
