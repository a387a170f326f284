/*
 * Backs a dialog listing station configuration details. It wraps each detail of a read response in
 * a view model and exposes them through a filterable collection view. The OK and Cancel commands
 * run the caller's update and close actions. DisplayChangesOnly switches the filter between all
 * details and only those with a change description.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.Dtm.Act20cGwt1.Shared.Messages;
using Telsarel.Dtm.Common.Gui;

namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    internal class UpdateStationConfigurationVm : ViewModelElement
    {
        private bool _displayChangesOnly;

        public UpdateStationConfigurationVm(ReadStationConfigurationResponse readStationConfigurationResponse, Action closeAction, Action updateAction)
        {
            IsInSync = readStationConfigurationResponse.IsInSync;
            var details = new ObservableCollection<StationConfigurationDetailVm>(readStationConfigurationResponse.Details.Select(detail => new StationConfigurationDetailVm(detail)));
            Details = CollectionViewSource.GetDefaultView(details);
            // The view is created here in the constructor, so the DisplayChangesOnly setter can
            // always refresh it.
            Details.Filter = Filter;

            CancelButtonCommand = new SimpleCommand(closeAction, true);
            OkButtonCommand = new SimpleCommand(updateAction, true);
        }

        private bool Filter(object item)
        {
            if (!_displayChangesOnly)
            {
                return true;
            }

            // A detail counts as changed when ChangeDescription is non-empty; null or empty
            // details are hidden while the flag is set.
            return !string.IsNullOrEmpty(((StationConfigurationDetailVm)item).ChangeDescription);
        }

        public bool DisplayChangesOnly
        {
            get { return _displayChangesOnly; }
            set
            {
                _displayChangesOnly = value;
                // Refresh reapplies Filter to every item; without it the view would keep showing
                // its previous contents.
                Details.Refresh();
                OnPropertyChanged("DisplayChangesOnly");
            }
        }

        public ICollectionView Details { get; }

        public ICommand CancelButtonCommand { get; private set; }

        public ICommand OkButtonCommand { get; private set; }
        public bool IsInSync { get; private set; }
    }
}
