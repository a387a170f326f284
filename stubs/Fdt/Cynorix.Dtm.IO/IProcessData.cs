// Stand-in for the FDT 2 standard's Cynorix.Dtm.IO.IProcessData interface.
using System;

namespace Cynorix.Dtm.IO
{
    public interface IProcessData
    {
        IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState);
        ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult);
        event ProcessDataChangedEventHandler ProcessDataChanged;
        void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked);
    }
}
