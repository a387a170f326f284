// Stand-in for Cynorix.Dtm.CommonComponent.Contract.ICommunicationController, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface ICommunicationController
    {
        void StartCommunication(ConnectMode onlineConnectMode);
        IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndStopCommunication(IAsyncResult asyncResult);
    }
}
