/*
 * Implements IPhysicalTopology over a PhysicalTopologyProxy as four Begin/End pairs, for adding,
 * moving, removing and listing connections. Every member forwards its arguments and result
 * unchanged, so the IAsyncResult returned by a Begin call is the proxy's, and it is what the
 * matching End call expects. No result is wrapped, including the connection list from
 * EndGetConnections.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using AppDomainExtension.Proxy;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;
using Cynorix.ClrExtension;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class PhysicalTopologyLifetimeWrapper : LifetimeWrapperBase<PhysicalTopologyProxy>, IPhysicalTopology
    {
        internal PhysicalTopologyLifetimeWrapper(PhysicalTopologyProxy proxy)
            : base(proxy)
        {
        }

        public IAsyncResult BeginAddConnection(Fdt.Frame.Connection newConnection, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginAddConnection(newConnection, callback, asyncState);
        }

        public void EndAddConnection(IAsyncResult asyncResult)
        {
            Proxy.EndAddConnection(asyncResult);
        }

        /// <summary>
        /// Takes both the old and the new connection, so a move is one Begin/End pair rather than a
        /// remove followed by an add.
        /// </summary>
        public IAsyncResult BeginMoveConnection(Fdt.Frame.Connection oldConnection, Fdt.Frame.Connection newConnection, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginMoveConnection(oldConnection, newConnection, callback, asyncState);
        }

        public void EndMoveConnection(IAsyncResult asyncResult)
        {
            Proxy.EndMoveConnection(asyncResult);
        }

        public IAsyncResult BeginRemoveConnection(Fdt.Frame.Connection oldConnection, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginRemoveConnection(oldConnection, callback, asyncState);
        }

        public void EndRemoveConnection(IAsyncResult asyncResult)
        {
            Proxy.EndRemoveConnection(asyncResult);
        }

        /// <summary>
        /// Asks for the connections of one TopologyNode; the list itself comes back from
        /// EndGetConnections.
        /// </summary>
        public IAsyncResult BeginGetConnections(Fdt.Frame.TopologyNode device, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginGetConnections(device, callback, asyncState);
        }

        public FdtList<Fdt.Frame.Connection> EndGetConnections(IAsyncResult asyncResult)
        {
            return Proxy.EndGetConnections(asyncResult);
        }
    }
}
