/*
 * Holds one entry of CollectionControlViewModel's list: its text and a validity flag, each raising
 * change notification through SetProperty.
 */
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Act20pPriveLor.Gui.ViewModel
{

    public class CollectionItemViewModel : ViewModelElement
    {
        private bool _isValid;

        private string _value;

        public string Value
        {
            get { return _value; }
            set { SetProperty(ref _value, value, PropertyNames.Value); }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { SetProperty(ref _isValid, value, PropertyNames.IsValid); }
        }

        #region Nested type: PropertyNames

        /// <summary>
        /// Property name constants; the owning control reacts to changes named "Value".
        /// </summary>
        public static class PropertyNames
        {
            public const string Value = "Value";
            public const string IsValid = "IsValid";
        }

        #endregion
    }
}
