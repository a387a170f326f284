// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a text box parameter; text is checked by the validator before it is taken.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class TextControlViewModel : TypedParameterControlViewModel<string>
    {
        private int _stringLength;
        private bool _autoSize;

        public int StringLength { get => _stringLength; set => SetProperty(ref _stringLength, value, "StringLength"); }

        public bool AutoSize { get => _autoSize; set => SetProperty(ref _autoSize, value, "AutoSize"); }

        public override void ApplyValueFromString(string value)
        {
            Validate(value);
            Value = value;
        }

        public override string ConvertValueToString()
        {
            return Value ?? string.Empty;
        }
    }
}
