/*
 * Fronts a replaceable main sub-controller for communication with the parent channel. A
 * single-permit semaphore lets only one start, stop or controller swap run at a time. The started
 * flag and connect mode recorded here let a swap stop the old controller and start the new one in
 * the same state. The parent communication is fetched lazily from the component on the first start
 * or swap.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Fdt;
    using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
    using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
    using Cynorix.Dtm;

    internal class GwtCommunicationControllerAsync : ICommunicationControllerAsync
    {
        /// <summary>
        /// Resolved on first use, not in the constructor, so the parent channel is read only once a
        /// start or a swap needs it.
        /// </summary>
        private readonly Lazy<IParentCommunicationAsync> _parentCommunication;
        /// <summary>
        /// StartCommunication waits on it synchronously and the other two methods asynchronously;
        /// each releases it in finally.
        /// </summary>
        private readonly SemaphoreSlim _semaphoreSlim = new SemaphoreSlim(1, 1);
        private bool _communicationStarted;
        private ConnectMode _connectMode;

        public GwtCommunicationControllerAsync(IDtmComponentAsync dtmComponent, ISubCommunicationController<IParentCommunicationAsync> mainCommunicationController)
        {
            _parentCommunication = new Lazy<IParentCommunicationAsync>(() => dtmComponent.ParentCommunicationChannel.Communication);
            MainController = mainCommunicationController;
        }

        public ISubCommunicationController<IParentCommunicationAsync> MainController { get; private set; }
        
        private IParentCommunicationAsync ParentCommunication => _parentCommunication.Value;

        public async Task SetMainControllerAsync(ISubCommunicationController<IParentCommunicationAsync> subController)
        {
            await _semaphoreSlim.WaitAsync().ConfigureAwait(false);
            try
            {
                if (_communicationStarted)
                {
                    await MainController.StopCommunicationAsync(new Progress<ProgressInfo>()).ConfigureAwait(false);
                }

                // The old controller is detached from the parent before the new one is attached.
                MainController.SetParentCommunication(null);

                MainController = subController;

                MainController.SetParentCommunication(ParentCommunication);

                if (_communicationStarted)
                {
                    // Restarts with the mode saved by the last StartCommunication.
                    MainController.StartCommunication(_connectMode);
                }
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        public void StartCommunication(ConnectMode onlineConnectMode)
        {
            _semaphoreSlim.Wait();
            try
            {
                _communicationStarted = true;
                _connectMode = onlineConnectMode;
                MainController.SetParentCommunication(ParentCommunication);
                MainController.StartCommunication(_connectMode);
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }

        public async Task StopCommunicationAsync(IProgress<ProgressInfo> action)
        {
            await _semaphoreSlim.WaitAsync().ConfigureAwait(false);
            try
            {
                await MainController.StopCommunicationAsync(action).ConfigureAwait(false);
                // Cleared only after the stop completes, so if the stop throws, the flag stays
                // set.
                _communicationStarted = false;
            }
            finally
            {
                _semaphoreSlim.Release();
            }
        }
    }
}
