// Stand-in for Cynorix.Dtm.IO.IProcessData, the FDT 2 standard's process data interface of a DTM.
using System;

namespace Cynorix.Dtm.IO
{
    public interface IProcessData
    {
        IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState);

        ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult);

        void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked);
    }
}
