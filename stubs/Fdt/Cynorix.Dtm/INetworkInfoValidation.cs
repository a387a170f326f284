// Stand-in for the FDT 2 standard's Cynorix.Dtm.INetworkInfoValidation interface.
using System;
using Fdt;
using Cynorix.Dtm.Network;

namespace Cynorix.Dtm
{
    public interface INetworkInfoValidation
    {
        IAsyncResult BeginValidateNetworkInfo(NetworkDataInfo networkInfo, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void CancelValidateNetworkInfo(IAsyncResult asyncResult);
        bool EndValidateNetworkInfo(IAsyncResult asyncResult);
    }
}
