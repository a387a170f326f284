/*
 * Starts and stops device localization through Start and Stop commands. Each command sends a
 * LocalizationRequest, and the result is shown in an LED and in which command is enabled. A
 * single-slot semaphore serializes command handling with CloseAsync. A shared cancellation source
 * lets CloseAsync cancel an in-flight request before it waits for the handler to finish.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Shared.Messages;
    using Common.BusinessLogic.Messages;
    using Common.Gui;
    using static Common.Gui.Controls.LedControl;
    using Common.TapApm.TapDtmComponent;
    using SydaRio.DtmManager.Gui.ViewModel;

    internal class LocalizationVm : ViewModelElement
    {
        private readonly IUserInterfaceFunctionComponentAsync _component;
        private readonly SimpleCommand _startCommand;
        private readonly SimpleCommand _stopCommand;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private bool _closed;
        /// <summary>
        /// Has three states. False means idle, with Start enabled. True means active, with Stop
        /// enabled and the LED blinking. Null means a request is pending, with both commands
        /// disabled and the LED off.
        /// </summary>
        private bool? _currentState = false;

        public LocalizationVm(IUserInterfaceFunctionComponentAsync component)
        {
            _component = component;
            _startCommand = new SimpleCommand(() => HandleChangeStateCommand(true));
            _stopCommand = new SimpleCommand(() => HandleChangeStateCommand(false), false);
        }

        public ICommand StartCommand
        {
            get
            {
                return _startCommand;
            }
        }

        public ICommand StopCommand
        {
            get
            {
                return _stopCommand;
            }
        }

        public LedStatus LedStatus
        {
            get
            {
                return _currentState == true ? LedStatus.RedGreenBlinking : LedStatus.Off;
            }
        }

        public async Task CloseAsync()
        {
            if (_closed)
            {
                return;
            }

            // Cancelling before waiting on the semaphore lets a pending send that observes the
            // token end early, so closing does not wait for the full round trip.
            _cts.Cancel();

            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // Once set, later command handlers see the flag under the semaphore and return
                // without touching the disposed token source.
                _closed = true;
                _cts.Dispose();
            }
            finally
            {
                _semaphore.Release();
            }
        }

        private void SetCurrentState(bool? value)
        {
            _currentState = value;
            InvokePropertyChanged(nameof(LedStatus));
            _startCommand.SetCanExecute(_currentState == false);
            _stopCommand.SetCanExecute(_currentState == true);
        }

        private async void HandleChangeStateCommand(bool newState)
        {
            await _semaphore.WaitAsync();
            try
            {
                if (_closed)
                {
                    return;
                }

                // Entering the pending state disables both commands while the request is
                // outstanding.
                SetCurrentState(null);

                // The response is cast directly. A response of another type throws
                // InvalidCastException, which the general catch below logs.
                var response = (GeneralResponse)await _component.DtmUiMessaging.SendMessageAsync(
                    new LocalizationRequest(_component.Function.InvokeId, newState), null, _cts.Token);

                if (response.Success)
                {
                    SetCurrentState(newState);
                }
                else
                {
                    await _component.FrameUi.ShowMessageBoxAsync(response.ErrorMessage);
                    // On failure the state is set to the opposite of the request. For example, a
                    // failed start returns to false and re-enables Start.
                    SetCurrentState(!newState);
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing when the task was canceled
            }
            catch (Exception e)
            {
                // Neither this path nor the cancellation path resets the state, so it stays null
                // with both commands disabled.
                _component.Logger.LogError(this, e, "Unexpected exception occured in Localization Viewmodel");
            }
            finally
            {
                // Released in finally so that a failed or cancelled request does not block later
                // commands or CloseAsync.
                _semaphore.Release();
            }
        }
    }
}
