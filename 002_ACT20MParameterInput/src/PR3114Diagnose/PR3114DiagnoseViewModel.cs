/*
 * Extends the application view model base with one string property, SomeAttribute, whose setter
 * hands the field, new value and property name to SetProperty.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput.PR3114Diagnose
{
    public class PR3114DiagnoseViewModel : MyApplicationViewViewModel
    {
        string _someAttribute;
        public string SomeAttribute
        {
            get { return _someAttribute; }
            set { SetProperty(ref _someAttribute, value, "SomeAttribute"); }
        }

        public static class PropertyNames
        {
            public const string SomeAttribute = "SomeAttribute";
        }
    }
}
