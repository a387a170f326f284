// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): a parameter whose bits are shown as check boxes; Value is the bit field.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class BitEnumeratedControlViewModel : TypedParameterControlViewModel<long>
    {
        private IList<BitEnumeratorViewModel> _bitEnumerators = new List<BitEnumeratorViewModel>();

        public IList<BitEnumeratorViewModel> BitEnumerators => _bitEnumerators;

        public void SetBitEnumerators(IEnumerable<BitEnumeratorViewModel> bitEnumerators)
        {
            OnPropertyChanging("BitEnumerators");
            _bitEnumerators = bitEnumerators == null ? new List<BitEnumeratorViewModel>() : bitEnumerators.ToList();
            SelectBits();
            OnPropertyChanged("BitEnumerators");
        }

        public override void ApplyValueFromString(string value)
        {
            long bits;
            bool parsed = long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out bits);
            if (!parsed && value != null && value.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase))
            {
                parsed = long.TryParse(value.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out bits);
            }

            Valid = parsed;
            ValidatorError = parsed ? string.Empty : string.Format(CultureInfo.InvariantCulture, "'{0}' is not a bit field.", value);
            if (parsed)
            {
                Value = bits;
                SelectBits();
            }
        }

        private void SelectBits()
        {
            foreach (var bit in _bitEnumerators)
            {
                bit.BitSet = (Value & bit.Value) != 0;
            }
        }
    }
}
