namespace SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Table of DTM records belonging to one project record, reachable by string id or by position.
	/// The fixed Guid is the COM interface identity, so renaming members or changing this Guid
	/// breaks existing callers that bind to it.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="DTM", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
	[Guid("5625AF6D-D526-432c-BD2B-85DA000D2BAA")]
	public interface IDTMTable
	{
		/// <summary>
		/// Gets the <see cref="IDTMRecord"/> with id <paramref name="dtmId"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="dtm", Justification="Suppression is OK here, dtm is no Hungarian notation.")]
		IDTMRecord this[string dtmId] {get;}
		/// <summary>
		/// Gets the <see cref="IDTMRecord"/> with index <paramref name="index"/>.
		/// </summary>
		IDTMRecord this[int index] {get;}
		/// <summary>
		/// Adds a <see cref="IDTMRecord"/> with <paramref name="dtmId"/>
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="dtm", Justification="Suppression is OK here, dtm is no Hungarian notation.")]
		IDTMRecord Add(string dtmId);
		/// <summary>
		/// Removes the <see cref="IDTMRecord"/> with id <paramref name="dtmId"/>
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId="dtm", Justification="Suppression is OK here, dtm is no Hungarian notation.")]
		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="DTM", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
		void RemoveDTM(string dtmId);
		/// <summary>
		/// Gets the number of <see cref="IDTMRecord"/>s in this table.
		/// </summary>
		int Count();
	}
}
