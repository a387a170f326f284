// Stand-in for the FDT 2 standard's Fdt.Frame.IPhysicalTopology interface.
using System;
using Fdt;

namespace Fdt.Frame
{
    public interface IPhysicalTopology
    {
        IAsyncResult BeginAddConnection(Connection newConnection, AsyncCallback callback, object asyncState);
        void EndAddConnection(IAsyncResult asyncResult);
        IAsyncResult BeginMoveConnection(Connection oldConnection, Connection newConnection, AsyncCallback callback, object asyncState);
        void EndMoveConnection(IAsyncResult asyncResult);
        IAsyncResult BeginRemoveConnection(Connection oldConnection, AsyncCallback callback, object asyncState);
        void EndRemoveConnection(IAsyncResult asyncResult);
        IAsyncResult BeginGetConnections(TopologyNode device, AsyncCallback callback, object asyncState);
        FdtList<Connection> EndGetConnections(IAsyncResult asyncResult);
    }
}
