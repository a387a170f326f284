/*
 * Host control for a list-choice parameter, made of a combo box, a label, a unit label and a state
 * icon, shown either inside a group box or directly on the control. AttachViewModelElement binds a
 * ListBoxControlViewModel: it pushes the control's local ShowGroupBox/ShowLabel flags into it,
 * refreshes every property, then listens for PropertyChanged. Each notification is routed to one
 * branch that updates the matching child control. A user's selection flows back through
 * DispatchValue to the view model's ApplyValueFromString. Layout helpers re-parent the children
 * and centre them vertically whenever size or visibility changes.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.ListBoxControl
{
    public partial class ListBoxControlUi : ComboBoxControl, IDtmUiArea<ListBoxControlViewModel>
    {
        protected string _toolTip;
        private bool _showGroupBox;
        private bool _showLabel;

        public ListBoxControlUi()
        {
            InitializeComponent();
            // Every selection change, whether by the user or by SetValue, goes through
            // DispatchValue.
            this.cbListbox.SelectedIndexChanged += new System.EventHandler(this.HandleComboBoxSelectedIndexChanged);
        }

        private void ListBoxControlUi_Resize(object sender, EventArgs e)
        {
            // The group box is kept 10 pixels narrower than the control and full height, and then
            // the children are re-parented and re-centred.
            gbGroup.Size = new Size(Size.Width - 10, Size.Height);
            updateGroupBoxVisible();
            LayoutControls();
        }

        private void ResizeControls()
        {
            // When the label is hidden, the state icon moves into its place and the combo and unit
            // label shift left by the label's width. The X check keeps repeated calls from
            // shifting twice. With the designer sizes, the label is at 16 and 36 wide, so the icon
            // goes to 16, the combo from 88 to 52 and the unit from 184 to 148.
            if (!lblLabel.Visible)
            {
                int labelSize = 0;
                if (stateIcon.Location.X != lblLabel.Location.X)
                {
                    labelSize = lblLabel.Size.Width; // space used by lable
                    stateIcon.Location = lblLabel.Location;
                    cbListbox.Location = new Point(cbListbox.Location.X - labelSize, cbListbox.Location.Y);
                    lblUnit.Location = new Point(lblUnit.Location.X - labelSize, lblUnit.Location.Y);
                }
            }

            gbGroup.Location = new Point(0, 0);
            gbGroup.Size = new Size(Size.Width, Size.Height);
        }

        /// <summary>
        /// Null while no view model is attached; the property-change handler and DispatchValue read
        /// it through ViewModelElement.
        /// </summary>
        ListBoxControlViewModel _viewModel;

        private ReadOnlyCollection<ChoiceViewModel> _choices;

        /// <summary>
        /// Unsubscribing keeps a detached view model from driving this control after it is
        /// replaced.
        /// </summary>
        public void ReleaseViewModelElement()
        {
            if (!ReferenceEquals(null, _viewModel))
            {
                stateIcon.ReleaseViewModelElement();

                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
        }

        /// <summary>
        /// viewModelElement must not be null. The local flags are written before the handler is
        /// subscribed, so notifications from setting them cannot re-enter. UpdateProperty(null)
        /// then refreshes every child from the new model.
        /// </summary>
        public void AttachViewModelElement(ListBoxControlViewModel viewModelElement)
        {
            ReleaseViewModelElement();

            _viewModel = viewModelElement;
            _viewModel.ShowGroupBox = _showGroupBox;
            _viewModel.ShowLabel = _showLabel;

            UpdateProperty(null);
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
            stateIcon.AttachViewModelElement(viewModelElement);
            ResizeControls();
        }

        void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            OnListBoxControlParameterPropertyChanged(propertyName);
        }

        private void OnListBoxControlParameterPropertyChanged(string propertyName)
        {
            // A null or empty name means a full refresh, as after attaching.
            bool all = string.IsNullOrEmpty(propertyName);

            if (all || propertyName == "Label")
            {
                // The view model's label is shown as the group box caption; lblLabel's text is not
                // changed here.
                gbGroup.Text = _viewModel.Label;
            }

            if (all || propertyName == "Unit")
            {
                lblUnit.Text = _viewModel.Unit;
            }

            if (all || propertyName == "Choices")
            {
                SetChoices(ref _choices, this.ViewModelElement.Choices, this.cbListbox);
                // Rebuilding the items cleared the selection, so the current value is selected
                // again after the new items are in place.
                this.SetValue(this.cbListbox, this.ViewModelElement.Value);
            }

            if (all || propertyName == "Value")
            {
                this.SetValue(this.cbListbox, this.ViewModelElement.Value);
            }

            if (all || propertyName == ListBoxControlViewModel.PropertyNames.ShowLabel)
            {
                lblLabel.Visible = _viewModel.ShowLabel;
                ResizeControls();
            }

            if (all || propertyName == ListBoxControlViewModel.PropertyNames.ShowGroupBox)
            {
                // The view model's value is copied into the local field so later resizes and
                // re-parenting follow it.
                _showGroupBox = _viewModel.ShowGroupBox;
                updateGroupBoxVisible();
                ResizeControls();
            }
        }

        private void updateGroupBoxVisible()
        {
            // Adding a child to another Controls collection moves it out of its old parent, so the
            // four children live either on the control or inside the group box, never both.
            gbGroup.Visible = _showGroupBox;
            if (!_showGroupBox)
            {
                Controls.Add(cbListbox);
                Controls.Add(stateIcon);
                Controls.Add(lblLabel);
                Controls.Add(lblUnit);
            }
            else
            {
                gbGroup.Controls.Add(cbListbox);
                gbGroup.Controls.Add(stateIcon);
                gbGroup.Controls.Add(lblLabel);
                gbGroup.Controls.Add(lblUnit);
            }

            LayoutControls();
        }

        private void LayoutControls()
        {
            // Each child's top is set so its centre lines up with half the container height. With
            // the designer group height of 73, the centre is 36, the combo (21 high) goes to 26
            // and the labels (13 high) go to 30 with integer division.
            var center = ((gbGroup.Visible ? gbGroup.Height : Height) / 2);
            cbListbox.Location = new Point(cbListbox.Location.X, center - cbListbox.Height / 2);
            this.stateIcon.Location = new Point(this.stateIcon.Location.X, center - this.stateIcon.Height / 2);
            lblUnit.Location = new Point(lblUnit.Location.X, center - lblUnit.Height / 2);
            lblLabel.Location = new Point(lblLabel.Location.X, center - lblLabel.Height / 2);
        }

        public ListBoxControlViewModel ViewModelElement
        {
            get
            {
                return _viewModel;
            }
        }

        /// <summary>
        /// The same caption is applied to all five child controls.
        /// </summary>
        protected void SetToolTip(string caption)
        {
            SetTooltip(lblLabel, caption);
            SetTooltip(lblUnit, caption);
            SetTooltip(gbGroup, caption);
            SetTooltip(cbListbox, caption);
            SetTooltip(stateIcon, caption);
        }

        public string ToolTip
        {
            get
            {
                return _toolTip;
            }
            set
            {
                _toolTip = value;
                SetToolTip(_toolTip);
            }
        }

        /// <summary>
        /// Changes only the local flag and layout; the view model receives it the next time one is
        /// attached.
        /// </summary>
        public bool ShowGroupBox
        {
            get
            {
                return _showGroupBox;
            }
            set
            {
                _showGroupBox = value;
                updateGroupBoxVisible();
            }
        }

        public bool ShowLabel
        {
            get
            {
                return _showLabel;
            }
            set
            {
                _showLabel = value;
                lblLabel.Visible = _showLabel;
                ResizeControls();
            }
        }

        public int ComboBoxWidth
        {
            get
            {
                return cbListbox.Width;
            }
            set
            {
                // The unit label moves by the width change so it stays beside the combo; widening
                // from 88 to 120 moves it 32 pixels to the right.
                var labelDiff = value - cbListbox.Width;
                cbListbox.Width = value;
                lblUnit.Location = new Point(lblUnit.Location.X + labelDiff, lblUnit.Location.Y);
            }
        }

        public string Label
        {
            get
            {
                return gbGroup.Text;
            }
            set
            {
                // With a view model attached, the value is written to it, and the group box text
                // follows when the view model reports Label changed.
                if (!ReferenceEquals(null, _viewModel))
                {
                    _viewModel.Label = value;
                }
                else
                {
                    gbGroup.Text = value;
                }
            }
        }

        private void DispatchValue()
        {
            string value = this.GetValue(this.cbListbox);
            // Writes back only when an item is selected and its tag differs from the model's
            // value. When SetValue selects the model's own value, the event fires but nothing is
            // echoed back.
            if (this.cbListbox.SelectedIndex >= 0 && ViewModelElement.Value != value)
            {
                ViewModelElement.ApplyValueFromString(value);
            }
        }

        private void HandleComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            DispatchValue();
        }
    }
}
