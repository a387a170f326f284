/*
 * Lets the user pick a temperature sensor type through a radio button, a subtype combo box and a
 * connection-type combo box, all bound both ways to a TempSensorTypeViewModel.
 * AttachViewModelElement subscribes to the view model's PropertyChanged and fills every control
 * once through UpdateProperty(null). After that, each change event refreshes only the matching
 * control. User edits flow back through the CheckedChanged and SelectedIndexChanged handlers,
 * which write to the view model only when the value differs, so the change event that follows
 * doesn't write the same value again. The three state icons are bound alongside, with the type
 * icon bound separately through AttachTypeViewModel.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using ACT20MParameterInput.ListBoxControl;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.TempSensorType
{
    public partial class TempSensorTypeControlUi : ComboBoxControl, IDtmUiArea<TempSensorTypeViewModel>
    {
        #region members

        private TempSensorTypeViewModel _viewModel;
        /// <summary>
        /// Cached choice lists, passed by ref to the inherited SetChoices so it can update what is
        /// held here.
        /// </summary>
        private ReadOnlyCollection<ChoiceViewModel> _connTypeChoices;
        private ReadOnlyCollection<ChoiceViewModel> _subTypeChoices;

        protected String _toolTip;
        protected String _radioToolTip;
        protected String _subTypeToolTip;
        protected String _connTypeToolTip;

        #endregion

        #region C'tor/D'tor

        public TempSensorTypeControlUi()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The null check makes repeated calls do nothing, and the icons are released only when a
        /// view model was attached. The type icon is released here too, although it is attached
        /// through AttachTypeViewModel.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;

                stateIconSubType.ReleaseViewModelElement();
                stateIconType.ReleaseViewModelElement();
                stateIconConnType.ReleaseViewModelElement();
            }
        }

        /// <summary>
        /// Releasing first keeps a second attach from leaving two PropertyChanged subscriptions.
        /// The argument must not be null, because it is dereferenced straight away.
        /// </summary>
        public void AttachViewModelElement(TempSensorTypeViewModel viewModelElement)
        {
            this.ReleaseViewModelElement();

            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;


            UpdateProperty(null);

          stateIconConnType.AttachViewModelElement(viewModelElement.ConnTypeViewModel);
          stateIconSubType.AttachViewModelElement(viewModelElement.SubTypeViewModel);

        }

        /// <summary>
        /// The type icon's view model comes from the caller, not from the TempSensorTypeViewModel,
        /// so it is attached on its own.
        /// </summary>
        public void AttachTypeViewModel(OptionControlViewModel ocvm)
        {
          stateIconType.AttachViewModelElement(ocvm);
        }

        public void UpdateSubtype()
        {
            SetValue(cbSubType, ViewModelElement.SubType);
        }
        #endregion

        #region operations

        private void HandleViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        /// <summary>
        /// A null or empty name refreshes everything. In that full pass, ConnTypeDisabled is
        /// applied before IsSelected, so EnableControlsOnSelection reads the current
        /// cbConnType.Visible.
        /// </summary>
        private void UpdateProperty(String propertyName)
        {
            bool updateAll = String.IsNullOrEmpty(propertyName);

            if (updateAll || propertyName == "Label")
            {
                radioType.Text = _viewModel.Label;
            }

            if (updateAll || propertyName == "ConnTypeDisabled")
            {
                cbConnType.Enabled = !_viewModel.ConnTypeDisabled;
                cbConnType.Visible = !_viewModel.ConnTypeDisabled;
                stateIconConnType.Visible = !_viewModel.ConnTypeDisabled;
            }

            if (updateAll || propertyName == "IsSelected")
            {
                radioType.Checked = _viewModel.IsSelected;
                EnableControlsOnSelection(radioType.Checked);
            }

            if (updateAll || propertyName == "SubType")
            {
                SetValue(cbSubType, ViewModelElement.SubType);
            }

            if (updateAll || propertyName == "ConnectionType")
            {
                updateConnectionTypeFromViewModel();
            }

            if (updateAll || propertyName == "ConnectionTypeChoices")
            {
                // The list is reloaded before the value is set again, so the selection is looked
                // up in the new choices.
                SetChoices(ref _connTypeChoices, ViewModelElement.ConnectionTypeChoices, cbConnType);
                SetValue(cbConnType, ViewModelElement.ConnectionType);
            }

            if (updateAll || propertyName == "SubTypeChoices")
            {
                SetChoices(ref _subTypeChoices, ViewModelElement.SubTypeChoices, cbSubType);
                SetValue(cbSubType, ViewModelElement.SubType);
            }

        }

        /// <summary>
        /// A null ConnectionType leaves the combo box's current selection as it is.
        /// </summary>
        public void updateConnectionTypeFromViewModel()
        {
                if (ViewModelElement.ConnectionType != null)
                {
                    SetValue(cbConnType, ViewModelElement.ConnectionType);
                }
        }

        #endregion

        #region properties
        public TempSensorTypeViewModel ViewModelElement
        {
            get
            {
                return _viewModel;
            }
        }
        #endregion

        /// <summary>
        /// Writing only when the values differ stops the IsSelected change event, which sets
        /// radioType.Checked again, from writing back a second time.
        /// </summary>
        private void radioType_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == radioType)
            {
                EnableControlsOnSelection(radioType.Checked);

                if (ViewModelElement != null
                    && ViewModelElement.IsSelected != radioType.Checked)
                {
                    ViewModelElement.IsSelected = radioType.Checked;
                }
            }
        }

        /// <summary>
        /// The connection icon follows the combo box's visibility. For example, with
        /// ConnTypeDisabled true the combo box is hidden, so its icon stays hidden even when enable
        /// is true.
        /// </summary>
        private  void EnableControlsOnSelection(bool enable)
        {
            cbConnType.Enabled = enable;
            cbSubType.Enabled = enable;
            stateIconType.Visible = enable;
            stateIconSubType.Visible = enable;
            stateIconConnType.Visible = cbConnType.Visible ? enable : false;
        }

        private void cbSubType_SelectedIndexChanged(object sender, EventArgs e)
        {
            String subType = GetValue(cbSubType);
            // A negative SelectedIndex means the selection was cleared, for example while the
            // choices are reloaded, so nothing is written.
            if (cbSubType.SelectedIndex >= 0 && ViewModelElement.SubType != subType)
            {
                ViewModelElement.SubType = subType;
            }
        }

        private void cbConnType_SelectedIndexChanged(object sender, EventArgs e)
        {
            String connType = GetValue(cbConnType);
            if (cbConnType.SelectedIndex >= 0 && ViewModelElement.ConnectionType != connType)
            {
                ViewModelElement.ConnectionType = connType;
            }
        }

        /// <summary>
        /// Moves the radio button into another container so that it forms one exclusive group with
        /// the radio buttons there. Its location is relative to this control, so this control's
        /// Location is added: a radio at (40,4) in a control at (10,100) lands at (50,104) in the
        /// parent's coordinates.
        /// </summary>
        public void radioType_ChangeGroup(Control newParent)
        {
            radioType.Parent = newParent;
            radioType.SetBounds(radioType.Location.X + Location.X,
                                radioType.Location.Y + Location.Y,
                                radioType.Size.Width, radioType.Size.Height);
            radioType.BringToFront();
            radioType.Select();
        }

        #region ToolTips

        /// <summary>
        /// Setting this copies the same text to all three separate tooltips, and each of them can
        /// be set again on its own afterwards.
        /// </summary>
        public String ToolTip
        {
            set
            {
                _toolTip = value;
                this.MainToolTip = value;
                this.SubTypeToolTip = value;
                this.ConnTypeToolTip = value;
            }
            get
            {
                return _toolTip;
            }
        }

        public String MainToolTip
        {
            set
            {
                _radioToolTip = value;
                this.SetTooltip(radioType, value);
            }
            get
            {
                return _radioToolTip;
            }
        }

        public String SubTypeToolTip
        {
            set
            {
                _subTypeToolTip = value;
                this.SetTooltip(cbSubType, value);
            }
            get
            {
                return _subTypeToolTip;
            }
        }

        public String ConnTypeToolTip
        {
            set
            {
                _connTypeToolTip = value;
                this.SetTooltip(cbConnType, value);
            }
            get
            {
                return _connTypeToolTip;
            }
        }

        #endregion
    }
}
