namespace SydaRio.FdtContainer.Fdt12xDbAdapter.Callbacks
{
	using System;
	using System.Runtime.InteropServices;
	
	/// <summary>
	/// Collection of topology nodes for one project, keyed by node id and also indexed by position.
	/// Count is a method rather than a property, and the fixed Guid ties this shape to existing COM
	/// callers.
	/// </summary>
	[Guid("DDBAAADB-A5C0-4c48-BFD0-1BEE81D19DEC")]
	public interface ITopologyTable
	{
		/// <summary>
		/// Gets the <see cref="ITopologyRecord"/> with node id <paramref name="nodeId"/>.
		/// </summary>
		ITopologyRecord this[string nodeId] {get;}
		/// <summary>
		/// Gets the <see cref="ITopologyRecord"/> with index <paramref name="index"/>.
		/// </summary>
		ITopologyRecord this[int index] {get;}
		/// <summary>
		/// Adds a <see cref="ITopologyRecord"/> with node id <paramref name="nodeId" />.
		/// </summary>
		ITopologyRecord Add(string nodeId);
		/// <summary>
		/// Removes the <see cref="ITopologyRecord"/> with node id <paramref name="nodeId"/>.
		/// </summary>
		void Remove(string nodeId);
		/// <summary>
		/// Gets the number of <see cref="ITopologyRecord"/>s in this <see cref="ITopologyTable"/>.
		/// </summary>
		int Count();		
	}
}
