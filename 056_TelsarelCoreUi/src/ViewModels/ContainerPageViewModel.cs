/*
 * Wraps a content view for a container page. The constructor hooks its own PropertyChanged before
 * assigning ContentView, so that assignment can fill DeviceBitmap and CompanyLogo from the view
 * model's data. It also hooks the content view model's PropertyChanged so that its help flag is
 * copied into IsHelpVisible. NavigateUriCommand launches the company URL taken from the data
 * model.
 */
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Input;
using Telsarel.Core.Shared;
using Telsarel.Core.Ui.Interfaces;
using Telsarel.Core.DataAccess.Interfaces;

namespace Telsarel.Core.Ui.ViewModels
{
    internal class ContainerPageViewModel : CoreNotifyPropertyChanged
    {
        private ICoreView _contentView;
        private bool _isHelpVisible;

        public ContainerPageViewModel(ICoreView contentView)
        {
            // Subscribed before ContentView is set so the change raised by the assignment below
            // reaches the handler and fills the device image and logo.
            PropertyChanged += ContainerPageViewModel_PropertyChanged;
            ContentView = contentView;
            // Dereferences contentView and its ViewModel directly, so both must be non-null or the
            // constructor throws.
            contentView.ViewModel.PropertyChanged += CoreViewModel_PropertyChanged;
            NavigateUriCommand = new RelayCommand(o => NavigateUri());
        }

        private void CoreViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsHelpInvoked changes are copied; other notifications from the content view
            // model are ignored.
            if(e.PropertyName == nameof(CoreViewModel.IsHelpInvoked))
            {
                IsHelpVisible = ContentView.ViewModel.IsHelpInvoked;
            }
        }

        private void ContainerPageViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            
            if (e.PropertyName == nameof(ContentView))
            {
                // Data is cast directly to ICoreParameterData, so data of any other type throws
                // InvalidCastException here.
                DeviceBitmap = ((ICoreParameterData)ContentView.ViewModel.Data).DeviceIcon.ToBitmapSource();
                CompanyLogo = ((ICoreParameterData)ContentView.ViewModel.Data).CompanyLogo;
            }
        }

        private void NavigateUri()
        {
            // The company URL from the data model is passed to Process.Start as the file name to
            // launch.
            Process.Start(new ProcessStartInfo(((ICoreParameterData) ContentView.ViewModel.Data).DataModel.CompanyUrl));
        }


        #region Properties

        public ICoreView ContentView
        {
            get { return _contentView; }
            set { OnPropertyChanged(ref _contentView, value); }
        }
        public bool IsHelpVisible
        {
            get { return _isHelpVisible; }
            set { OnPropertyChanged(ref _isHelpVisible, value); }
        }

        /// <summary>
        /// Assigned only by the ContentView change handler.
        /// </summary>
        public System.Windows.Media.Imaging.BitmapSource DeviceBitmap { get; private set; }

        public object CompanyLogo { get; private set; }

        public ICommand NavigateUriCommand { get; }
        #endregion
    }
}
