namespace SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;

	/// <summary>
	/// One node in a project's network topology. Engineering data crosses this contract as a byte
	/// array even though the summaries call it xml-string data, while custom attributes stay a
	/// string. Every save and load takes the node id as an argument.
	/// </summary>
	[Guid("443931CD-29E5-4af4-9154-55DCDCC85552")]
	public interface ITopologyRecord : IDBRecord
	{
		/// <summary>
		/// Gets the node identifier.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId="ID", Justification="Unfortunately, this is some published API that was originally written in .NET 1.1. It cannot be changed anymore without breaking the API.")]
		string NodeID { get; }
		/// <summary>
		/// Sets the engineering data of the node as compressed xml-string data.
		/// </summary>
		void SaveEngineeringData(string nodeId, Byte[] engineeringData);
		/// <summary>
		/// Gets the engineering data of the node as compressed xml-string data.
		/// </summary>
		Byte[] LoadEngineeringData(string nodeId);
		/// <summary>
		/// Sets the custom-attributes of the node as compressed xml-string data.
		/// </summary>
		void SaveCustomAttributes(string nodeId, string customAttributesData);
		/// <summary>
		/// Gets the custom-attributes of the node as compressed xml-string data.
		/// </summary>
		string LoadCustomAttributes(string nodeId);
	}
}
