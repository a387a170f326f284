/*
 * View model for a parameter input view that exposes an input type as text but stores it in an
 * option control as a choice index. The constructor fills five choice texts, whose list positions
 * are the values written to the option control. InputType's setter and getInputTypeForUi translate
 * between text and index in opposite directions.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;
using System.Collections.Generic;

namespace ACT20MParameterInput.PR3114ParameterInput
{
    public class PR3114ParameterInputViewModel : MyApplicationViewViewModel
    {
        private string _someAttribute;
        private OptionControlViewModel _channelType;
        private List<String> _choices;


        public PR3114ParameterInputViewModel()
        {
            _channelType = new OptionControlViewModel();
            _channelType.Tag = "TAG_InputType";
            _choices = new List<String>();
            _choices.Add("Temperature");
            _choices.Add("Potentiometer");
            _choices.Add("Resistance");
            _choices.Add("Current");
            _choices.Add("Voltage");
        }

        // ---------------- Some attribute ----------------
        public string SomeAttribute
        {
            get
            {
                return _someAttribute;
            }
            set
            {
                SetProperty(ref _someAttribute, value, PropertyNames.SomeAttribute);
            }
        }

        public OptionControlViewModel InputTypeViewModel
        {
            get
            {
                return _channelType;
            }
        }

        public string InputType
        {
            get
            {
                return _channelType.ConvertValueToString();
            }
            set
            {
                // Text to index by list position: "Current" gives 3, applied as "3"; text not in
                // the list gives -1, passed on as "-1".
                int newValue = _choices.IndexOf(value);
                _channelType.ApplyValueFromString(Convert.ToString(newValue));
                // Change notification is raised only when the option control reports itself
                // modified after the new value is applied.
                if (_channelType.Modified)
                {
                    InvokePropertyChanged(PropertyNames.InputType);
                }
            }
        }

        public String getInputTypeForUi()
        {
            // Index to text: a Value of 2 yields "Resistance"; an index outside 0 to Count-1
            // throws ArgumentOutOfRangeException.
            return _choices[Convert.ToInt16(_channelType.Value)];
        }

        public List<String> InputTypeChoices
        {
            get
            {
                return _choices;
            }
            set
            {
                // Replacing the list changes how later InputType writes and getInputTypeForUi
                // reads map between text and index, and raises no change notification.
                _choices = value;
            }
        }

        // ---------------- PropertyNames ----------------

        public static class PropertyNames
        {
            public const string SomeAttribute = "SomeAttribute";
            public const string InputType = "InputType";
        }
    }
}
