namespace ACT20MParameterInput.TempSensorType
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// One input type of the input page (its radio button) with its sensor sub type and connection
    /// type. Sub type and connection type are parameters of their own (sub-models with their own
    /// tags), which join the parent view's controls, so the DTM's control data reaches them.
    /// </summary>
    public class TempSensorTypeViewModel : CompoundControlViewModel
    {
        private bool isSelected;
        private bool connTypeDisabled;

        public TempSensorTypeViewModel()
        {
            this.SubTypeViewModel = new ComboBoxControlViewModel();
            this.ConnTypeViewModel = new ComboBoxControlViewModel();
            this.subModelList.Add(this.SubTypeViewModel);
            this.subModelList.Add(this.ConnTypeViewModel);
            this.SubTypeViewModel.PropertyChanged += (sender, e) => this.RelaySubModelChange(e, PropertyNames.SubType, PropertyNames.SubTypeChoices);
            this.ConnTypeViewModel.PropertyChanged += (sender, e) => this.RelaySubModelChange(e, PropertyNames.ConnectionType, PropertyNames.ConnectionTypeChoices);
        }

        public ComboBoxControlViewModel SubTypeViewModel { get; private set; }

        public ComboBoxControlViewModel ConnTypeViewModel { get; private set; }

        public bool IsSelected
        {
            get { return this.isSelected; }
            set { this.SetProperty(ref this.isSelected, value, PropertyNames.IsSelected); }
        }

        public bool ConnTypeDisabled
        {
            get { return this.connTypeDisabled; }
            set { this.SetProperty(ref this.connTypeDisabled, value, PropertyNames.ConnTypeDisabled); }
        }

        /// <summary>The tag of the chosen sensor sub type; setting it takes it as the user's value.</summary>
        public string SubType
        {
            get { return this.SubTypeViewModel.Value; }
            set { this.SubTypeViewModel.ApplyValueFromString(value); }
        }

        /// <summary>The tag of the chosen connection type; setting it takes it as the user's value.</summary>
        public string ConnectionType
        {
            get { return this.ConnTypeViewModel.Value; }
            set { this.ConnTypeViewModel.ApplyValueFromString(value); }
        }

        public IList<ChoiceViewModel> SubTypeChoices
        {
            get { return this.SubTypeViewModel.Choices; }
        }

        public IList<ChoiceViewModel> ConnectionTypeChoices
        {
            get { return this.ConnTypeViewModel.Choices; }
        }

        private void RelaySubModelChange(PropertyChangedEventArgs e, string valueProperty, string choicesProperty)
        {
            if (e.PropertyName == "Value")
            {
                this.InvokePropertyChanged(valueProperty);
            }
            else if (e.PropertyName == "Choices")
            {
                this.InvokePropertyChanged(choicesProperty);
            }
        }

        public static class PropertyNames
        {
            public const string IsSelected = "IsSelected";
            public const string ConnTypeDisabled = "ConnTypeDisabled";
            public const string SubType = "SubType";
            public const string ConnectionType = "ConnectionType";
            public const string SubTypeChoices = "SubTypeChoices";
            public const string ConnectionTypeChoices = "ConnectionTypeChoices";
        }
    }
}
