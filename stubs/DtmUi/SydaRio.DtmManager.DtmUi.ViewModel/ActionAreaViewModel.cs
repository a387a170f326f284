// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): the button row: standard buttons and the help button.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ActionAreaViewModel : ViewModelElement
    {
        private List<ActionAreaStandardButtonViewModel> _standardButtons = new List<ActionAreaStandardButtonViewModel>();
        private bool _showHelpButton;

        public event EventHandler<StandardButtonActivatedEventArgs> StandardButtonActivated;

        public event EventHandler HelpActivated;

        public ReadOnlyCollection<ActionAreaStandardButtonViewModel> StandardButtons => _standardButtons.AsReadOnly();

        public bool ShowHelpButton { get => _showHelpButton; set => SetProperty(ref _showHelpButton, value, "ShowHelpButton"); }

        public void SetStandardButtons(IEnumerable<ActionAreaStandardButtonViewModel> buttons)
        {
            foreach (var button in _standardButtons)
            {
                button.Activated -= HandleButtonActivated;
            }

            OnPropertyChanging("StandardButtons");
            _standardButtons = buttons == null ? new List<ActionAreaStandardButtonViewModel>() : buttons.ToList();
            foreach (var button in _standardButtons)
            {
                button.Activated += HandleButtonActivated;
            }
            OnPropertyChanged("StandardButtons");
        }

        public void ActivateHelp()
        {
            HelpActivated?.Invoke(this, EventArgs.Empty);
        }

        private void HandleButtonActivated(object sender, EventArgs e)
        {
            StandardButtonActivated?.Invoke(this, new StandardButtonActivatedEventArgs(((ActionAreaStandardButtonViewModel)sender).ButtonId));
        }
    }
}
