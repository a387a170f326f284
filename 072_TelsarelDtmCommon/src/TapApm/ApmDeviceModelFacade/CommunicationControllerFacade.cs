/*
 * Adapts a communication-controller core to ICommunicationController. Starting is a direct
 * synchronous call to Core.StartCommunication with the connect mode. Stopping runs
 * Core.StopCommunicationAsync through TaskToApm with a progress callback and is finished by
 * EndStopCommunication.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class CommunicationControllerFacade : Facade<ICommunicationControllerAsync>, ICommunicationController
    {
        public CommunicationControllerFacade(ICommunicationControllerAsync communicationControllerAsync)
            : base(communicationControllerAsync)
        {

        }

        public void StartCommunication(ConnectMode onlineConnectMode)
        {
            Core.StartCommunication(onlineConnectMode);
        }

        public IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // No generic arguments are given: the stop operation takes only progress and returns
            // nothing, matching the non-generic End below.
            return TaskToApm.Begin(
                   Core.StopCommunicationAsync,
                   progress,
                   callback,
                   asyncState);
        }

        public void EndStopCommunication(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }      
    }
}
