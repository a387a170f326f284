/*
 * Process data reads go through TaskToApm as a begin/end pair keyed by protocol id.
 * SetIOSignalInfo is passed straight to the core without an asynchronous wrapper.
 */
using System;
using Cynorix.Dtm.IO;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    /// <summary>
    /// The process data operations handed on to the task-based core.
    /// </summary>
    public partial class ProcessDataFacade
    {
        public IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState)
        {
            // Unlike the other begin methods, this overload takes no progress callback.
            return TaskToApm.Begin(Core.GetProcessDataAsync, protocolId, callback, asyncState);
        }

        public ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult)
        {
            return TaskToApm.End<ProcessDataInfo>(asyncResult);
        }

        public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
        {
            Core.SetIOSignalInfo(protocolId, id, frameApplicationTag, isLocked);
        }
    }
}
