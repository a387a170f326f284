namespace SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Callback contract for one stored project. Each save and load takes the project id explicitly
	/// rather than relying on the record's own ProjectID, so callers pass the id every time.
	/// Engineering data travels as compressed bytes, custom attributes as compressed xml text.
	/// </summary>
	[Guid("A21D3D46-48E3-4f6c-8905-64B1FABE1DB2")]
	public interface IProjectRecord : IDBRecord, IDisposable
	{
		/// <summary>
		/// Gets the project name.
		/// </summary>
		string ProjectName {get;}
		/// <summary>
		/// Gets the project identifier.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="ID", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
		string ProjectID {get;}
		/// <summary>
		/// Gets the <see cref="IDTMTable"/> interface for this project record.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="DTM", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
		IDTMTable DTMTable {get;}
		/// <summary>
		/// Gets the <see cref="ITopologyTable"/> interface for this project record.
		/// </summary>
		ITopologyTable TopologyTable {get;}
		/// <summary>
		/// Sets the engineering data of the project as compressed byte[] data.
		/// </summary>
		void SaveEngineeringData(string projectId, Byte[] projectData);
		/// <summary>
		/// Gets the engineering data of the project as compressed byte[] data.
		/// </summary>
		Byte[] LoadEngineeringData(string projectId);
		/// <summary>
		/// Sets the custom-attributes data as compressed xml-string data.
		/// </summary>
		void SaveCustomAttributes(string projectId, string xmlCustomAttributes);
		/// <summary>
		/// Gets the custom-attributes as compressed xml-string data.
		/// </summary>
		string LoadCustomAttributes(string projectId);
		/// <summary>
		/// Deletes the project record, the engineering data, the custom attributes 
		/// data, the <see cref="IDTMRecord"/>s within the <see cref="IDTMTable"/> 
		/// and the <see cref="ITopologyRecord"/>s within the <see cref="ITopologyTable"/>.
		/// Note that the backups of this project are not deleted.
		/// </summary>
		void DeleteProjectRecord(string projectId);
	}
}
