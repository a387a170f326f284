using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary> The base class for communication controllers. The class provides some generic functionality that should be extended
    /// in the concrete provided implementations.</summary>
    public abstract class CommunicationControllerBase : ICommunicationController
    {
        private readonly IDtmComponent _dtmComponent;

        protected CommunicationControllerBase(IDtmComponent dtmComponent)
        {
            _dtmComponent = dtmComponent;
        }

        protected IDtmComponent DtmComponent
        {
            get { return _dtmComponent; }
        }

        /// <summary> Stops the communication. The operation is always started as ModeDependent.
        /// </summary>
        public System.IAsyncResult BeginStopCommunication(ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            // Runs StopCommunication inside a tracked operation named after it. The returned
            // object is what EndStopCommunication expects.
            var stopComm = new DtmOperation(nameof(StopCommunication), context => StopCommunication(progress), callback, asyncState);

            // Always ModeDependent; callers cannot choose the execution type.
            DtmComponent.DtmOperation.Start(stopComm, DtmOperationExecutionType.ModeDependent);

            return stopComm;
        }

        protected abstract void StopCommunication(ProgressCallback progress);

        public void EndStopCommunication(System.IAsyncResult asyncResult)
        {
            // Pass the IAsyncResult that BeginStopCommunication returned.
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        /// Synchronous, unlike stopping, which runs as a tracked operation.
        /// </summary>
        public abstract void StartCommunication(Cynorix.Dtm.ConnectMode onlineConnectMode);
    }
}
