/*
 * WinForms control that shows and edits a low/high limit pair held by a RangeControlViewModel.
 * AttachViewModelElement subscribes to the view model's PropertyChanged, pushes every property
 * into the widgets and binds the two state icons to the low and high sub view models;
 * ReleaseViewModelElement undoes this. View model changes reach the text boxes through
 * UpdateProperty, and user edits go back through the TextChanged handlers into the
 * Apply...FromString methods. The tooltip setters spread one text over the box, label and unit
 * label of each limit.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace ACT20MParameterInput.LimitsInputControl
{
   using System.ComponentModel;
   using System;

   public partial class RangeControlUi : FdtControl, IDtmUiArea<RangeControlViewModel>
   {
       private RangeControlViewModel _viewModel;
       protected string _toolTip ;
       protected string _toolTipLow;
       protected string _toolTipHigh ;

        public RangeControlUi()
        {
            InitializeComponent();
            // Limits what the user can type into each box to six characters.
            textHighLimit.MaxLength = 6;
            textLowLimit.MaxLength = 6;
        }

        private void LimitsInputUserControlUi_Resize(object sender, EventArgs e)
        {
            gbLimits.Size = this.Size;
        }

        private void ResizeControls()
        {
            // Pins the group box to the control's origin and makes it fill the control; the Resize
            // handler keeps the size in step afterwards.
            gbLimits.Location = new System.Drawing.Point(0, 0);
            gbLimits.Size = Size;
        }

        public void ReleaseViewModelElement()
        {
            // A no-op when nothing is attached, which lets AttachViewModelElement call it
            // unconditionally.
            if(_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;

                stateIconLow.ReleaseViewModelElement();
                stateIconHigh.ReleaseViewModelElement();
            }
        }



        public void AttachViewModelElement(RangeControlViewModel viewModelElement)
        {
             // Detaching first stops a previous view model from still driving this control through
             // its event subscription.
             ReleaseViewModelElement ();
             _viewModel = viewModelElement;
             _viewModel.PropertyChanged += HandleViewModelPropertyChanged;
 
             // A null property name makes UpdateProperty refresh the label, the unit and both
             // limits at once.
             UpdateProperty(null);

             stateIconLow.AttachViewModelElement (_viewModel.LowLimitViewModel);
            stateIconHigh.AttachViewModelElement(_viewModel.HighLimitViewModel);

            ResizeControls();
        }

        void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateProperty(e.PropertyName);
        }

        private void UpdateProperty(string propertyName)
        {
            // Null or empty names mean a full refresh. The names below match
            // RangeControlViewModel.PropertyNames; for example, setting LowLimit raises Low, and
            // only the low box is rewritten.
            bool initialUpdate = String.IsNullOrEmpty(propertyName);

            if (initialUpdate || (propertyName == "Label"))
            {
                gbLimits.Text = _viewModel.Label;
            }

            if (initialUpdate || (propertyName == "Unit"))
            {
                lblUnitHighLimit.Text = _viewModel.Unit;
                lblUnitLowLimit.Text = _viewModel.Unit;
            }

            if (initialUpdate || (propertyName == "Low"))
            {
                textLowLimit.Text = Convert.ToString(_viewModel.LowLimit);
            }

            if (initialUpdate || (propertyName == "High"))
            {
                textHighLimit.Text = Convert.ToString(_viewModel.HighLimit);
            }

            // A Value change refreshes only the limit whose view model tag ends in Low or High,
            // and both limits when neither suffix matches; it is not part of the full refresh.
            if (propertyName == "Value")
            {
                if (_viewModel.Tag.EndsWith("Low"))
                {
                    textLowLimit.Text = _viewModel.LowLimit;
                    return;
                }
                if (_viewModel.Tag.EndsWith("High"))
                {
                    textHighLimit.Text = _viewModel.HighLimit;
                    return;
                }
                UpdateHighAndLow();
            }
        }

        public void UpdateHighAndLow()
        {
            textLowLimit.Text = _viewModel.LowLimit;
            textHighLimit.Text = _viewModel.HighLimit;
        }

        public RangeControlViewModel ViewModelElement
        {
            get { return _viewModel; }
        }

        /// <summary>
        /// Setting this sets the main, low and high tooltips to the same text; reading it returns
        /// only the main tooltip.
        /// </summary>
        public String ToolTip
        {
            get { return _toolTip; }
            set
            {
                ToolTipMain = value;
                ToolTipLow = value;
                ToolTipHigh = value;
            }
        }

        public String ToolTipMain
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                SetTooltip(gbLimits, value);
            }
        }
        public String ToolTipLow
        {
            get { return _toolTipLow; }
            set
            {
                _toolTipLow = value;
                SetTooltip(textLowLimit, value);
                SetTooltip(this.lblLowLimit, value);
                SetTooltip(lblUnitLowLimit, value);
            }
        }
        public String ToolTipHigh
        {
            get { return _toolTipHigh; }
            set
            {
                _toolTipHigh = value;
                SetTooltip(textHighLimit, value);
                SetTooltip(this.lblHighLimit, value);
                SetTooltip(lblUnitHighLimit, value);
            }
        }

        public ParameterStateIcon StateIconLow
        {
            get { return stateIconLow; }
        }

        public ParameterStateIcon StateIconHigh
        {
            get { return stateIconHigh; }
        }


        /// <summary>
        /// Disabling greys out the whole group box and hides both state icons.
        /// </summary>
        public bool Enabled {
            get { return gbLimits.Enabled;}
            set {
                gbLimits.Enabled = value;
                stateIconHigh.Visible = value;
                stateIconLow.Visible = value;
            }
        }

        public void SetHighAndLowLabel(string labelLow, string labelHigh)
        {
            lblLowLimit.Text = labelLow;
            lblHighLimit.Text = labelHigh;
        }

        private void textLowLimit_TextChanged(object sender, EventArgs e)
        {
            // Writing the box from the view model also raises TextChanged. The comparison skips
            // re-applying a value the view model already holds, so that echo is not scaled and
            // range-checked a second time.
            if( ViewModelElement.LowLimit != textLowLimit.Text)
            {
                ViewModelElement.ApplyLowLimitFromString(textLowLimit.Text);
            }
        }

        private void textHighLimit_TextChanged(object sender, EventArgs e)
        {
            // The same echo guard as for the low box, applied to the high limit.
            if(ViewModelElement.HighLimit != textHighLimit.Text)
            {
                ViewModelElement.ApplyHighLimitFromString(textHighLimit.Text);
            }
        }


   }
}
