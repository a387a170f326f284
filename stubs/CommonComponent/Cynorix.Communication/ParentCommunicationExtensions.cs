// Stand-in for the DTM component runtime's connect overload that takes the progress callback before the abort callback.
using System;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt;

namespace Cynorix.Communication
{
    public static class ParentCommunicationExtensions
    {
        public static IAsyncResult BeginConnect(this IParentCommunication communication, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback, AsyncCallback callback, object asyncState)
        {
            return communication.BeginConnect(request, abortCallback, progress, callback, asyncState);
        }
    }
}
