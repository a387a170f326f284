// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm;
using Fdt;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    /// <summary>A DTM's control of its own connection to the device.</summary>
    public interface ICommunicationController
    {
        /// <summary>Starts going online; the runtime calls it when the frame asks to connect.</summary>
        void StartCommunication(ConnectMode onlineConnectMode);

        IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndStopCommunication(IAsyncResult asyncResult);
    }
}
