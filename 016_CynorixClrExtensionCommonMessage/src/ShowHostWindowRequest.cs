using System;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Common.Messages
{
	/// <summary>
	/// Message structure defining the request to show the <see cref="HostWindow"/>.
	/// </summary>
	[DataContract]
	public class ShowHostWindowRequest : TransporterRequest
	{
        /// <summary>
        /// Gets or sets the reference <see cref="Guid" /> value of the corresponding
        /// <see cref="HostWindowReference" /> instance.
        /// </summary>
		[DataMember]
		public HostWindowReference WindowReference { get; set; }
	}
}
