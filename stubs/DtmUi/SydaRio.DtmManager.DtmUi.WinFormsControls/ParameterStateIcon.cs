// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): the small icon showing a parameter's state (changed, invalid, ...).
using System;
using System.ComponentModel;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.Resources.Icons;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class ParameterStateIcon : PictureBox, IDtmUiArea<ParameterControlViewModel>
    {
        private readonly ToolTip _toolTip = new ToolTip();
        private ParameterState _state;
        private ParameterControlViewModel _viewModel;

        public ParameterStateIcon()
        {
            SizeMode = PictureBoxSizeMode.CenterImage;
            Width = 16;
            Height = 16;
        }

        [DefaultValue(ParameterState.Neutral)]
        public ParameterState State
        {
            get => _state;
            set
            {
                _state = value;
                Image = StatusIcons.ForState(value);
            }
        }

        /// <summary>Tooltip text of the icon.</summary>
        public string StateMessage
        {
            get => _toolTip.GetToolTip(this);
            set => _toolTip.SetToolTip(this, value ?? string.Empty);
        }

        public void AttachViewModelElement(ParameterControlViewModel viewModelElement)
        {
            if (viewModelElement == null) throw new ArgumentNullException("viewModelElement");
            ReleaseViewModelElement();
            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandlePropertyChanged;
            Update(null);
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandlePropertyChanged;
                _viewModel = null;
            }
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Update(e.PropertyName);
        }

        private void Update(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName) || propertyName == "State" || propertyName == "ValidatorError" || propertyName == "SemanticError")
            {
                State = _viewModel.State;
                string tip = !string.IsNullOrEmpty(_viewModel.ValidatorError) ? _viewModel.ValidatorError : _viewModel.SemanticError;
                _toolTip.SetToolTip(this, tip ?? string.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseViewModelElement();
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
