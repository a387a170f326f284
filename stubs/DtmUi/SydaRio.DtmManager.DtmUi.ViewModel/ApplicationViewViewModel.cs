// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): an application view holding controls; its State is the highest state of its parameter controls.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class ApplicationViewViewModel : ApplicationViewBaseViewModel
    {
        private List<ControlViewModel> _controls = new List<ControlViewModel>();

        public ReadOnlyCollection<ControlViewModel> Controls => _controls.AsReadOnly();

        public void SetControls(IEnumerable<ControlViewModel> controls)
        {
            foreach (var control in _controls)
            {
                control.PropertyChanged -= HandleControlPropertyChanged;
            }

            OnPropertyChanging("Controls");
            var newControls = controls == null ? new List<ControlViewModel>() : controls.ToList();
            _controls = newControls;
            foreach (var control in newControls)
            {
                control.PropertyChanged += HandleControlPropertyChanged;
            }
            OnPropertyChanged("Controls");
            UpdateState();

            // Setting Parent may make a control add more controls to this view (SetControls again).
            foreach (var control in newControls)
            {
                control.Parent = this;
            }
        }

        public override ControlViewModel[] FindControlsByTag(string tag)
        {
            return _controls.Where(c => c.Tag == tag).ToArray();
        }

        private void HandleControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "State")
            {
                UpdateState();
            }
        }

        private void UpdateState()
        {
            var state = ParameterState.Neutral;
            foreach (var parameter in _controls.OfType<ParameterControlViewModel>())
            {
                if (parameter.State > state)
                {
                    state = parameter.State;
                }
            }
            State = state;
        }
    }
}
