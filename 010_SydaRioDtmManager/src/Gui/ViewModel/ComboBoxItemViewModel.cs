/*
 * Holds one combo-box entry: a display caption, an integer value, a selection flag and an untyped
 * Tag. The three bindable properties pass each change to the base SetProperty under a name from
 * PropertyNames. Tag is a plain auto-property outside that path.
 */
namespace SydaRio.DtmManager.Gui.ViewModel
{
    public class ComboBoxItemViewModel : ViewModelElement
    {
        private string _caption;
        private int _value;
        private bool _isSelected;

        public string Caption 
        {
            get
            {
                return _caption;
            }
            set
            {
                // The literal has the same text as PropertyNames.Caption, so listeners keyed on
                // either name see the same change.
                SetProperty(ref _caption, value, "Caption");
            }
        }

        public int Value
        {
            get 
            { 
                return _value; 
            }

            set
            {
                SetProperty(ref _value, value, PropertyNames.Value);
            }
        }

        public bool IsSelected
        {
            get 
            { 
                return _isSelected; 
            }

            set
            {
                SetProperty(ref _isSelected, value, PropertyNames.IsSelected);
            }
        }

        public object Tag { get; set; }

        #region PropertyNames

        public static class PropertyNames
        {
            public const string Value = "Value";

            public const string Caption = "Caption";

            public const string IsSelected = "IsSelected";
        }
    
        #endregion
    }
}
