/*
 * Holds one row of a comparison result: a group label, an ordering number, a label, a descriptor,
 * and two string values, one from the instance dataset and one from the reference. Every setter
 * passes its backing field by ref, with the new value, to the base class's OnPropertyChanged, so
 * all six properties share one change path.
 */
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess
{
    /// <summary>
    /// Structure to hold comparison detail according to parameter Id assigned to each parameter.
    /// </summary>
    public class ComparisonDetail : CoreNotifyPropertyChanged
    {
        /// <summary>
        /// GroupLabel and Order are plain data here; nothing in this class groups or sorts rows by
        /// them.
        /// </summary>
        private string _groupLabel;

        private int _order;

        private string _label;

        private string _descriptor;

        /// <summary>
        /// Both values are strings whatever the parameter's type, and this class does no comparison
        /// of its own between them.
        /// </summary>
        private string _valueInInstanceDataSet;

        private string _valueInReference;

        public string GroupLabel
        {
            get
            {
                return _groupLabel;
            }

            set
            {
                OnPropertyChanged(ref _groupLabel, value);
            }
        }

        public int Order
        {
            get
            {
                return _order;
            }

            set
            {
                OnPropertyChanged(ref _order, value);
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }

            set
            {
                OnPropertyChanged(ref _label, value);
            }
        }

        public string Descriptor
        {
            get
            {
                return _descriptor;
            }

            set
            {
                OnPropertyChanged(ref _descriptor, value);
            }
        }

        public string ValueInInstanceDataSet
        {
            get
            {
                return _valueInInstanceDataSet;
            }

            set
            {
                OnPropertyChanged(ref _valueInInstanceDataSet, value);
            }
        }

        public string ValueInReference
        {
            get
            {
                return _valueInReference;
            }

            set
            {
                OnPropertyChanged(ref _valueInReference, value);
            }
        }
    }
}
