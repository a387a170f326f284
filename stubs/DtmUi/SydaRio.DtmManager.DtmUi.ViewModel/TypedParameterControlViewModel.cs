// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a parameter control holding a typed value.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public abstract class TypedParameterControlViewModel<T> : ParameterControlViewModel
    {
        private T _value;

        public T Value { get => _value; set => SetProperty(ref _value, value, "Value"); }

        public override string ConvertValueToString()
        {
            return _value == null ? string.Empty : System.Convert.ToString(_value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
