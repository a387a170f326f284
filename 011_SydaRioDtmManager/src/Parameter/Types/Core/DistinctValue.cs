/*
 * Distinct values pair a typed value with a caption token and a list position, and compare by
 * value and caption only. The non-generic base lets one collection hold values of any type, while
 * the generic subclass stores the value and implements the comparison.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Parameter.Types.Core
{
    public abstract class DistinctValue
    {
        public DistinctValue(int index, ResourceToken caption)
        {
            Index = index;
            Caption = caption;
        }

        public abstract object GetValue();

        public abstract bool CompareTo(DistinctValue other);

        public ResourceToken Caption { get; private set; }

        public int Index { get; private set; }

        public object Tag { get; set; }
    }

    public class DistinctValue<TValueType> : DistinctValue
    {
        public DistinctValue(int index, TValueType value, ResourceToken caption)
            : base(index, caption)
        {
            Value = value;
        }

        public TValueType Value { get; private set; }

        public override object GetValue()
        {
            return Value;
        }

        /// <summary>
        /// Returns false for null or for a value of another generic type, such as a
        /// DistinctValue&lt;ulong&gt; against a DistinctValue&lt;uint&gt;. Otherwise equal values
        /// and equal captions give true, and Index and Tag are ignored, so entries at positions 0
        /// and 5 with the same value and caption match.
        /// </summary>
        public override bool CompareTo(DistinctValue other)
        {
            var otherTyped = other as DistinctValue<TValueType>;
            if (otherTyped == null)
            {
                return false;
            }

            var otherValue = (TValueType)other.GetValue();
            var valueEquality = EqualityComparer<TValueType>.Default.Equals(otherValue, Value);
            if (!valueEquality)
            {
                return false;
            }

            var captionEquality = Equals(other.Caption, Caption);
            if (!captionEquality)
            {
                return false;
            }

            return true;
        }
    }
}
