/*
 * Contract for process data per protocol Guid: fetch it, set I/O signal info, and observe changes
 * through an event.
 */
using System.Threading.Tasks;

using System;
using Cynorix.Dtm.IO;


namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IProcessDataAsync
    {
        event ProcessDataChangedEventHandler ProcessDataChanged;
        Task<ProcessDataInfo> GetProcessDataAsync(Guid protocolId);
        void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked);

    }

}
