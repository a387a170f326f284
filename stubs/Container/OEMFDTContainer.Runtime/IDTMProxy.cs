// Stands in for the container's IDTMProxy: an opened DTM instance (released by Dispose).
using System;
using Cynorix.Dtm.Functions;

namespace OEMFDTContainer.Runtime
{
    public interface IDTMProxy : IProxyBaseFunctions, IDisposable
    {
        string TAG { get; set; }

        DTMStateEnum DTMState { get; }

        TypeInfoProvider DTMDeviceTypeInfo { get; }

        FDTVersion FdtVersion { get; }

        SupportedTransfer SupportedOnlineTransfer { get; }

        bool HasCommChannels { get; }

        ICommChannelProxyList CommChannels { get; }

        bool IsGUIOpened { get; }

        void ExecuteFunction(FunctionItem function);

        void ExecuteDefaultFunction();

        void UploadParameters();

        void DownloadParameters();

        void CancelOperation();

        void GoOnline(ConnectMode connectMode);

        void GoOffline(bool force);

        void SetChildBusAddresses(string[] childDtmIds);
    }
}
