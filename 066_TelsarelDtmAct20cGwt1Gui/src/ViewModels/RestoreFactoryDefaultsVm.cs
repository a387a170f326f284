/*
 * Backs a restore-factory-defaults dialog with two checkboxes, one for network settings and one
 * for all other settings. OK is enabled while at least one box is checked, a hint shows when both
 * are checked, and pressing OK locks the dialog before handing off to the apply delegate.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Input;
    using Common.Gui;
    using SydaRio.DtmManager.Gui.ViewModel;

    internal class RestoreFactoryDefaultsVm : ViewModelElement
    {
        private readonly Action _applyAction;
        [SuppressMessage("StyleCop.CSharp.NamingRules", "SA1305:FieldNamesMustNotUseHungarianNotation", Justification = "Reviewed. Suppression is OK here.")]
        private readonly SimpleCommand _okButtonCommand;
        private readonly SimpleCommand _cancelButtonCommand;
        private bool _allSettingsExceptNetwork;
        private bool _networkSettings;

        public bool IsEnabled { get; private set; } = true;

        public RestoreFactoryDefaultsVm(Action closeAction, Action applyAction)
        {
            _applyAction = applyAction;
            // Both checkboxes start unchecked, so OK starts disabled, matching the rule the
            // setters enforce.
            _okButtonCommand = new SimpleCommand(HandleOk, false);
            _cancelButtonCommand = new SimpleCommand(closeAction);
        }

        /// <summary>
        /// Disables the form and both buttons before applying, so the choice cannot be changed or
        /// cancelled during the restore. Nothing here re-enables them.
        /// </summary>
        private void HandleOk()
        {
            IsEnabled = false;
            InvokePropertyChanged(nameof(IsEnabled));
            _okButtonCommand.SetCanExecute(false);
            _cancelButtonCommand.SetCanExecute(false);
            _applyAction.Invoke();
        }

        /// <summary>
        /// True only when both boxes are checked. Each setter raises this notification because the
        /// value depends on both fields.
        /// </summary>
        public bool DisplayHint
        {
            get { return _allSettingsExceptNetwork && _networkSettings; }
        }

        public bool AllSettingsExceptNetwork
        {
            get
            {
                return _allSettingsExceptNetwork;
            }

            set
            {
                _allSettingsExceptNetwork = value;
                InvokePropertyChanged(nameof(AllSettingsExceptNetwork));
                InvokePropertyChanged(nameof(DisplayHint));
                // OK is enabled whenever at least one box is checked. Both setters apply the same
                // rule, so a change to either box keeps the button current.
                _okButtonCommand.SetCanExecute(_allSettingsExceptNetwork || _networkSettings);
            }
        }

        public bool NetworkSettings
        {
            get
            {
                return _networkSettings;
            }

            set
            {
                _networkSettings = value;
                InvokePropertyChanged(nameof(NetworkSettings));
                InvokePropertyChanged(nameof(DisplayHint));
                _okButtonCommand.SetCanExecute(_allSettingsExceptNetwork || _networkSettings);
            }
        }

        public ICommand OkButtonCommand => _okButtonCommand;

        public ICommand CancelButtonCommand => _cancelButtonCommand;
    }
}
