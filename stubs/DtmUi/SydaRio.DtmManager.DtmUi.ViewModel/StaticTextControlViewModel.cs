// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a read-only text; Value is the text shown.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class StaticTextControlViewModel : ControlViewModel
    {
        private string _value;

        public string Value { get => _value; set => SetProperty(ref _value, value, "Value"); }
    }
}
