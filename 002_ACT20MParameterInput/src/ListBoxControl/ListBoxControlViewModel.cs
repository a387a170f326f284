/*
 * View model for the list-choice control, adding two layout flags to the combo-box view model.
 * ShowLabel starts false and ShowGroupBox starts true. PropertyNames holds the notification names
 * the UI filters on. SetChoices also raises a "Choices" notification, which the UI uses to rebuild
 * its items and re-select the value.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput.ListBoxControl
{
    public class ListBoxControlViewModel : SydaRio.DtmManager.DtmUi.ViewModel.ComboBoxControlViewModel
    {
        public static class PropertyNames
        {
            public const string ShowLabel = "ShowLabel";
            public const string ShowGroupBox = "ShowGroupBox";
        }

        private bool _hasLabel;

        public bool ShowLabel
        {
            get
            {
                return _hasLabel;
            }
            set
            {
                SetProperty(ref _hasLabel, value, PropertyNames.ShowLabel);
            }
        }


        private bool _hasGroupBox = true;

        public bool ShowGroupBox
        {
            get
            {
                return _hasGroupBox;
            }
            set
            {
                SetProperty(ref _hasGroupBox, value, PropertyNames.ShowGroupBox);
            }
        }

        public void SetChoices(IList<ChoiceViewModel> newChoices)
        {
            base.SetChoices(newChoices);
            // The name must stay "Choices" to match the string the UI control checks.
            InvokePropertyChanged("Choices");
        }
    }
}
