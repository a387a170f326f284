/*
 * Contract that starts communication synchronously in a given connect mode and stops it
 * asynchronously with progress.
 */
using Fdt;
using Cynorix.Dtm;

using System;
using System.Threading.Tasks;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface ICommunicationControllerAsync
    {

        void StartCommunication(ConnectMode onlineConnectMode);
        Task StopCommunicationAsync(IProgress<ProgressInfo> action);
    }

}
