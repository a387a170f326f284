/*
 * Backs a firmware-update dialog. The user picks an image file, the supplied load delegate checks
 * it and reports device and firmware versions, and only a successful load enables OK, which then
 * hands off to the apply delegate. Closing and applying are left to the caller; this view model
 * only manages file selection, the displayed versions and which buttons are enabled.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using System;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using System.Windows.Input;
    using Common.Gui;
    using SydaRio.DtmManager.Gui.ViewModel;
    using Shared.Resources;

    internal class FirmwareUpdateVm : ViewModelElement
    {
        private string _imageFilePath;
        private string _deviceVersion;

        private string _firmwareVersion;
        private readonly SimpleCommand _okayButtonCommand;
        private readonly SimpleCommand _cancelButtonCommand;
        private readonly Func<Task> _applyAction;
        private readonly SimpleCommand _loadButtonCommand;
        private Func<string, Task<LoadResult>> _loadActionAsync;

        public FirmwareUpdateVm(Action closeAction, Func<Task> applyAction, Func<string, Task<LoadResult>> loadActionAsync)
        {
            _applyAction = applyAction;
            _loadActionAsync = loadActionAsync;
            _loadButtonCommand = new SimpleCommand(LoadFirmwareImage);
            // OK starts disabled, and only a successful load in LoadFirmwareImage enables it.
            _okayButtonCommand = new SimpleCommand(ApplyAction, false);
            _cancelButtonCommand = new SimpleCommand(closeAction);
        }

        public ICommand LoadButtonCommand => _loadButtonCommand;

        public ICommand CancelButtonCommand => _cancelButtonCommand;

        public ICommand OkButtonCommand => _okayButtonCommand;

        public string DeviceVersion
        {
            get { return _deviceVersion; }
            private set
            {
                _deviceVersion = value;
                InvokePropertyChanged(nameof(DeviceVersion));
            }
        }

        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            private set
            {
                _firmwareVersion = value;
                InvokePropertyChanged(nameof(FirmwareVersion));
            }
        }

        public string ImageFilePath
        {
            get { return _imageFilePath; }
            private set
            {
                _imageFilePath = value;
                InvokePropertyChanged(nameof(ImageFilePath));
            }
        }

        /// <summary>
        /// Disables all three buttons before applying, so the user cannot start a second update,
        /// load another file or cancel while the apply runs. Nothing in this class re-enables them.
        /// </summary>
        private async void ApplyAction()
        {
            _okayButtonCommand.SetCanExecute(false);
            _loadButtonCommand.SetCanExecute(false);
            _cancelButtonCommand.SetCanExecute(false);

            await _applyAction.Invoke();
        }

        private async void LoadFirmwareImage()
        {
            // OK is disabled up front, so cancelling the file dialog leaves it disabled even if an
            // earlier load had succeeded.
            _okayButtonCommand.SetCanExecute(false);

            var filePathDialog = new OpenFileDialog { Filter = CwtGuiResources.FirmwareUpdateFilter };
            var pathResult = filePathDialog.ShowDialog();
            if (pathResult != DialogResult.OK)
            {
                return;
            }

            // The path is shown before loading and stays visible even when the load fails.
            ImageFilePath = filePathDialog.FileName;

            var result = await _loadActionAsync(ImageFilePath);
            if (result.Success)
            {
                DeviceVersion = result.DeviceVersion;
                FirmwareVersion = result.FirmwareVersion;
                _okayButtonCommand.SetCanExecute(true);
            }
            else
            {
                // On failure only the firmware version is cleared. DeviceVersion keeps any value
                // from an earlier successful load, and OK stays disabled.
                FirmwareVersion = string.Empty;
            }
        }
    }
}
