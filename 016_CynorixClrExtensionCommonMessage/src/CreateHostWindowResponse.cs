using System;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Message structure defining a response to a <see cref="CreateHostWindowRequest"/>.
	/// </summary>
	[DataContract]
	public class CreateHostWindowResponse : TransporterResponse
	{
		/// <summary>
		/// Gets or sets the reference <see cref="Guid" /> value of the corresponding
		/// <see cref="HostWindowReference" /> instance.
		/// </summary>
		[DataMember]
		public HostWindowReference WindowReference { get; set; }
	}
}
