// Stand-in for Cynorix.Dtm.CommonComponent.Contract.UserInterface.IUserInterfaceConnector, an interface of the DTM component runtime (only what the parts call).
using System;
using System.Collections.Generic;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract.UserInterface
{
    public interface IUserInterfaceConnector
    {
        IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState);
        void CancelProcessMessages(IAsyncResult asyncResult);
        IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult);
        void RegisterUserInterface(int functionId, Guid invokeId);
        void UnregisterUserInterface(Guid invokeId);
        IEnumerable<Type> KnownMessageTypes { get; }
    }
}
