using System;
using System.Runtime.Serialization;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;

namespace Cynorix.ClrExtension
{
	#region Operation Contracts

	/// <summary>
	/// Configuration of the host window provided by the DTM.
	/// This information is needed to integrate the host window into the asset
	/// management system.
	/// </summary>
	[DataContract]
	public class HostWindowConfiguration
	{
		/// <summary>
		/// Gets or sets the Label defining the text
		/// displayed for this DTM system in the systems
		/// asset management GUI as defined by the DTM
		/// developer. If no label is proposed, then the
		/// name of the system, e.g., device name, has
		/// to be displayed.
		/// </summary>
		[DataMember(IsRequired = true)]
		public string SystemGuiLabel { get; set; }

		/// <summary>
		/// Gets or sets the <see cref="UiFunction"/> instance
		/// containing the information about the function
		/// where this HostWindow is assigned to.
		/// </summary>
		[DataMember(IsRequired = true)]
		public UiFunction UiFunction { get; set; }

		/// <summary>
		/// Gets or sets the DTM assigned system tag.
		/// This has to be used in all messages which address
		/// this <see cref="IAssetManagementSystem" />.
		/// </summary>
		[DataMember(IsRequired = true)]
		public System.Guid DtmSystemTag { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the system GUI,
		/// i.e., the opened window, should behave modal or non-modal.
		/// Where the modal behavior is preferred.
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool IsModal { get; set; }
	}

	/// <summary>
	/// Serializable datatype of <see cref="IHostWindow" />.
	/// </summary>
	[DataContract]
	public class HostWindowReference : FdtDatatype<HostWindowReference>
	{
		/// <summary>
		/// Leaves Reference at Guid.Empty until it is set or deserialized.
		/// </summary>
		public HostWindowReference()
		{
		}

		/// <summary>
		/// Wraps the Guid that identifies the host window across the message boundary.
		/// </summary>
		public HostWindowReference(Guid reference)
		{
			this.Reference = reference;
		}

		/// <summary>
		/// Required member: data without a Reference fails to deserialize rather than defaulting to
		/// Guid.Empty.
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid Reference { get; set; }
	}

	#endregion Operation Contracts
}
