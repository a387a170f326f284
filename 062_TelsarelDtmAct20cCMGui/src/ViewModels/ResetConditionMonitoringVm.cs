namespace Telsarel.Dtm.Act20cCM.Gui.ViewModels
{
    using System;
    using System.Windows.Input;
    using Common.Gui;
    using SydaRio.DtmManager.Gui.ViewModel;
    using Shared.Messages;

    /// <summary>
    /// Reset condition monitoring dialog: which counters and extremes to clear, OK and Cancel.
    /// </summary>
    internal class ResetConditionMonitoringVm : ViewModelElement
    {
        private readonly Action _applyAction;
        private readonly SimpleCommand _okButtonCommand;
        private readonly SimpleCommand _cancelButtonCommand;

        public ResetConditionMonitoringVm(Action closeAction, Action applyAction)
        {
            _applyAction = applyAction;
            _okButtonCommand = new SimpleCommand(HandleOk);
            _cancelButtonCommand = new SimpleCommand(closeAction);
        }

        /// <summary>
        /// The check boxes write the selection straight into the request's reset info.
        /// </summary>
        public ResetConditionMonitoringInfo ResetInfo { get; } = new ResetConditionMonitoringInfo();

        public bool IsEnabled { get; private set; } = true;

        public ICommand OkButtonCommand => _okButtonCommand;

        public ICommand CancelButtonCommand => _cancelButtonCommand;

        private void HandleOk()
        {
            // The dialog is locked while the reset runs; the function closes it afterwards.
            IsEnabled = false;
            InvokePropertyChanged(nameof(IsEnabled));
            _okButtonCommand.SetCanExecute(false);
            _cancelButtonCommand.SetCanExecute(false);
            _applyAction.Invoke();
        }
    }
}
