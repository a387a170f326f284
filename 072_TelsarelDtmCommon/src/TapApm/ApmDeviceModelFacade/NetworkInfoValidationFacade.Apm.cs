using System;
using Fdt;
using Cynorix.Dtm.Network;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    /// <summary>
    /// The network info validation handed on to the task-based core.
    /// </summary>
    public partial class NetworkInfoValidationFacade
    {
        public IAsyncResult BeginValidateNetworkInfo(NetworkDataInfo networkInfo, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin(Core.ValidateNetworkInfoAsync, networkInfo, progress, callback, asyncState);
        }

        public void CancelValidateNetworkInfo(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public bool EndValidateNetworkInfo(IAsyncResult asyncResult)
        {
            return TaskToApm.End<bool>(asyncResult);
        }
    }
}
