// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): one bit of a bit-enumerated parameter.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class BitEnumeratorViewModel : ViewModelElement
    {
        private long _value;
        private string _label;
        private string _tooltip;
        private bool _bitSet;

        /// <summary>The bit mask of this entry.</summary>
        public long Value { get => _value; set => SetProperty(ref _value, value, "Value"); }

        public string Label { get => _label; set => SetProperty(ref _label, value, "Label"); }

        public string Tooltip { get => _tooltip; set => SetProperty(ref _tooltip, value, "Tooltip"); }

        public bool BitSet { get => _bitSet; set => SetProperty(ref _bitSet, value, "BitSet"); }
    }
}
