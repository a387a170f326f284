/*
 * Describes one row of a comparison: its group label, an order number, a label and descriptor, and
 * the value as text both in the instance data set and in the reference.
 */
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess
{
    public class ComparisonDetail : CoreNotifyPropertyChanged
    {
        private string _groupLabel;
        private int _order;
        private string _label;
        private string _descriptor;
        private string _valueInInstanceDataSet;
        private string _valueInReference;

        /// <summary>
        /// Each setter goes through the inherited OnPropertyChanged with a name string that must
        /// match its property for bound views to update.
        /// </summary>
        public string GroupLabel { get { return _groupLabel; } set { OnPropertyChanged(ref _groupLabel, value, "GroupLabel"); } }
        public int Order { get { return _order; } set { OnPropertyChanged(ref _order, value, "Order"); } }
        public string Label { get { return _label; } set { OnPropertyChanged(ref _label, value, "Label"); } }
        public string Descriptor { get { return _descriptor; } set { OnPropertyChanged(ref _descriptor, value, "Descriptor"); } }
        /// <summary>
        /// Both values are plain strings, so this class leaves any comparison between them to its
        /// caller.
        /// </summary>
        public string ValueInInstanceDataSet { get { return _valueInInstanceDataSet; } set { OnPropertyChanged(ref _valueInInstanceDataSet, value, "ValueInInstanceDataSet"); } }
        public string ValueInReference { get { return _valueInReference; } set { OnPropertyChanged(ref _valueInReference, value, "ValueInReference"); } }
    }
}
