// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtm interface.
using System;
using Fdt;

namespace Cynorix.Dtm
{
    public interface IDtm
    {
        Version FdtVersion { get; }
        Guid DtmSystemTag { get; }
        string DtmSystemGuiLabel { get; }
        IDtmInformation DtmInformation { get; }
        event OnlineStateChangedEventHandler OnlineStateChanged;
        event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;
        IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndConfiguration(IAsyncResult asyncResult);
        void Run();
        void DisableCommunication();
        IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndRelease(IAsyncResult asyncResult);
    }
}
