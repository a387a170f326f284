/*
 * Holds a parent communication and does nothing on start or stop. While a firmware update runs,
 * the update handler installs it as the gateway's main controller and then sends its connect and
 * update requests through ParentCommunication.
 */
using System;
using System.Threading.Tasks;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.ParameterExposure
{
    internal class FirmwareUpdateCommunicationController : ISubCommunicationController<IParentCommunicationAsync>,
        ICommunicationControllerAsync
    {
        public IParentCommunicationAsync ParentCommunication { get; private set; }


        public void SetParentCommunication(IParentCommunicationAsync parentCommunication)
        {
            this.ParentCommunication = parentCommunication;
        }

        /// <summary>
        /// Starting is left empty because this controller opens no connection of its own; the
        /// update handler connects through ParentCommunication instead.
        /// </summary>
        public void StartCommunication(Cynorix.Dtm.ConnectMode onlineConnectMode)
        {

        }

        public Task StopCommunicationAsync(IProgress<Fdt.ProgressInfo> action)
        {
            // nothing to do here
            return Task.CompletedTask;
        }
    }
}
