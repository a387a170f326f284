/*
 * Declares a project backup: a project record that also exposes its stored content as one byte
 * array. Because it extends the record and disposal interfaces, an implementer must provide every
 * project record member, the database record members and Dispose alongside the BackUp getter.
 */
namespace SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// The Guid attribute sets the interface identifier that COM interop uses, so changing it gives
	/// the interface a different COM identity.
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="BackUp", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
	[Guid("58F8BF0D-DDE4-4f91-859C-98CA1FC5622F")]
	public interface IProjectBackUp : IProjectRecord, IDBRecord, IDisposable
	{		
		/// <summary>
		/// Gets the backup of a project as compressed byte[] data.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId="BackUp", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
		[SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
		byte[] BackUp {get;}
	}
}
