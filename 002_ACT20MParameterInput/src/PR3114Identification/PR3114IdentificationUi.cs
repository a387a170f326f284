/*
 * Shows a set of identification fields in a WinForms user control: six FdtTextControl fields, each
 * bound to a child view model picked by its tag, plus a multiline note box tied to its own
 * TextControlViewModel. AttachViewModelElement runs setup in a fixed order: drop old
 * subscriptions, bind the child controls, copy the note value, translate the captions, then apply
 * the user role. Change notifications from the main view model and from the note view model go to
 * one handler, which routes them by sender. Typing in the note box sends the text back through
 * ApplyValueFromString.
 */
namespace ACT20MParameterInput.PR3114Identification
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using SydaRio.DtmManager.DtmUi.WinFormsControls;

    public partial class PR3114IdentificationUi : UserControl, IDtmUiArea<PR3114IdentificationViewModel>, IApplicationView
    {
        private PR3114IdentificationViewModel _viewModel;
        /// <summary>
        /// Set while binding controls, from the child tagged TAG_Notes; it feeds the note text box
        /// and the state icon.
        /// </summary>
        private TextControlViewModel _noteViewModel;

        public PR3114IdentificationUi()
        {
            // this call is mandatory for a UserControl
            InitializeComponent();
        }

        public void ReleaseViewModelElement()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= HandleViewModelPropertyChanged;
                _viewModel = null;
            }
            // _noteViewModel is unsubscribed but kept, so the next AttachControlViewModels call
            // replaces it.
            if (_noteViewModel != null)
            {
                _noteViewModel.PropertyChanged -= HandleViewModelPropertyChanged;
            }
        }

        public void AttachViewModelElement(PR3114IdentificationViewModel viewModelElement)
        {
            // Releasing first keeps a second attach from adding handlers twice to the same view
            // models.
            ReleaseViewModelElement();

            _viewModel = viewModelElement;
            _viewModel.PropertyChanged += HandleViewModelPropertyChanged;

            // attach control view models to controls
            AttachControlViewModels(viewModelElement);

            // ensure that all controls are in the correct state
            UpdateProperty(null);

            // set the language of all control captions texts
            UpdateLanguage();

            // set User Role
            SetUserRole();
        }

        private void AttachControlViewModels(PR3114IdentificationViewModel viewModelElement)
        {
            // set the main user interface instance as runner
            fdtTextSerialNr.SetApplicationView(this);
            fdtTextVerificDate.SetApplicationView(this);
            fdtTextSoftVersion.SetApplicationView(this);
            fdtTextChannelTag.SetApplicationView(this);
            fdtTextLastConfigUser.SetApplicationView(this);
            fdtTextLastConfigDate.SetApplicationView(this);

            // Every TextControlViewModel child gets the 128 by 22 size, including the note and any
            // child whose tag matches nothing below.
            foreach (var child in viewModelElement.Controls)
            {
                // must be set for FDT V1.2 VIs because these VIs do not have resource file entries 
                // so that the @Width and @Height entries in the xml are not used
                if (child is TextControlViewModel)
                {
                    (child as TextControlViewModel).ControlWidth = 128;
                    (child as TextControlViewModel).ControlHeight = 22;
                }
                // Tags must match exactly; a child with any other tag is not bound to a control.
                if (child.Tag == "TAG_SerialNumber")
                {
                    fdtTextSerialNr.AttachViewModelElement(child as TextControlViewModel);
                }
                else if (child.Tag == "TAG_VerificationDate")
                {
                    fdtTextVerificDate.AttachViewModelElement(child as TextControlViewModel);
                }
                else if (child.Tag == "TAG_CalibSwVersion")
                {
                    fdtTextSoftVersion.AttachViewModelElement(child as TextControlViewModel);
                }
                else if (child.Tag == "TAG_ChannelTag.Online")
                {
                    fdtTextChannelTag.AttachViewModelElement(child as TextControlViewModel);
                }
                else if (child.Tag == "TAG_LastConfigUser")
                {
                    fdtTextLastConfigUser.AttachViewModelElement(child as TextControlViewModel);
                }
                else if (child.Tag == "TAG_LastConfigDate")
                {
                    fdtTextLastConfigDate.AttachViewModelElement(child as TextControlViewModel);
                }
                else if (child.Tag == "TAG_Notes")
                {
                    _noteViewModel = child as TextControlViewModel;
                }
            }

            // Assumes a child tagged TAG_Notes was found, since _noteViewModel is used directly on
            // the next line.
            stateIconNote.AttachViewModelElement(_noteViewModel);
            _noteViewModel.PropertyChanged += HandleViewModelPropertyChanged;
        }

        public PR3114IdentificationViewModel ViewModelElement
        {
            get
            {
                return _viewModel;
            }
        }

        #region ------------ IApplicationView implementation ------------

        int IApplicationView.GetLabelWidth(int defaultWidth)
        {
            // Always 140, whatever defaultWidth the control passes in.
            return 140;
        }

        void IApplicationView.SetTooltip(Control control, string caption)
        {
            toolTipController.SetToolTip(control, caption);
        }
        #endregion

        #region ------------ View model event handling

        // view model event handler
        private void HandleViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Note changes are routed apart because only a "Value" change refreshes the note box;
            // every other sender goes to UpdateProperty.
            if (sender == _noteViewModel)
            {
                UpdateNote(e.PropertyName);
                return;
            }
            UpdateProperty(e.PropertyName);
        }


        // update all property values
        void UpdateProperty(string propertyName)
        {
            // A null or empty name means refresh everything; here that copies only the note value,
            // and named properties change nothing.
            bool all = string.IsNullOrEmpty(propertyName);
            if (all)
            {
                textNote.Text = _noteViewModel.Value;
            }
        }

        // update the note text when its value changes
        private void UpdateNote(string propertyName)
        {
            if (propertyName == "Value")
            {
                textNote.Text = _noteViewModel.Value;
            }
        }
        #endregion

        #region ------------ language support ------------------

        private void UpdateLanguage()
        {
            gbNote.Text = TranslateText(800);
            // Text ids 801 to 806 give the field labels, each with a colon appended, and 807 to
            // 812 give the matching tooltips.
            fdtTextSerialNr.ViewModelElement.Label = TranslateText(801) + ":";
            fdtTextVerificDate.ViewModelElement.Label = TranslateText(802) + ":";
            fdtTextSoftVersion.ViewModelElement.Label = TranslateText(803) + ":";
            fdtTextChannelTag.ViewModelElement.Label = TranslateText(804) + ":";
            fdtTextLastConfigUser.ViewModelElement.Label = TranslateText(805) + ":";
            fdtTextLastConfigDate.ViewModelElement.Label = TranslateText(806) + ":";
            fdtTextSerialNr.Tooltip = TranslateText(807);
            fdtTextVerificDate.Tooltip = TranslateText(808);
            fdtTextSoftVersion.Tooltip = TranslateText(809);
            fdtTextChannelTag.Tooltip = TranslateText(810);
            fdtTextLastConfigUser.Tooltip = TranslateText(811);
            fdtTextLastConfigDate.Tooltip = TranslateText(812);
            // Id 813 is used for both the group box and the text box, so the note shows the same
            // tooltip wherever the pointer rests.
            toolTipController.SetToolTip(gbNote, TranslateText(813));
            toolTipController.SetToolTip(textNote, TranslateText(813));
        }

        private string TranslateText(int textId)
        {
            return ViewModelElement.myDtmController.TranslateText(textId);
        }
        #endregion

        private void textNote_TextChanged(object sender, EventArgs e)
        {
            if (sender is TextBox)
            {
                // Sends each edit straight to the note view model, which then raises its own
                // PropertyChanged.
                _noteViewModel.ApplyValueFromString((sender as TextBox).Text);
            }
        }

        protected void SetUserRole()
        {
            // Operators and observers get the whole control disabled, children included; nothing
            // here turns it back on for other roles.
            if (ViewModelElement.myDtmController.IsUserOperator() || ViewModelElement.myDtmController.IsUserObserver())
            {
                this.Enabled = false;
            }
        }
    }
}
