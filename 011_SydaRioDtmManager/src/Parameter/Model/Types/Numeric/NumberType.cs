/*
 * Type info for numbers of type T, checked against optional constraints holding minimum, maximum,
 * default value and a nullable flag. Constraints arrive as plain objects, and Validate and
 * GetDefaultValue both treat anything that is not this class's INumberConstraints as no
 * constraints at all. Bounds are compared with IComparable, so the same code serves every numeric
 * T.
 */
using System;
using System.IO;
using SydaRio.DtmManager.Parameter.Model.Types.Common;

namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    public abstract class NumberType<T> : TypeInfoBase where T : IComparable
    {
        public override void WriteValueToStream(object value, Stream outStream)
        {
            throw new NotImplementedException();
        }

        public override object ReadValueFromStream(Stream inStream)
        {
            throw new NotImplementedException();
        }

        public override void Validate(object value, object constraints)
        {
            // The nested interface differs for each T, so constraints built by LongType do not
            // match here in IntType and validate nothing.
            INumberConstraints theConstraints = constraints as INumberConstraints;

            if (theConstraints == null)
            {
                // All values may be assigned if no constraints exist.
                return;
            }

            if (value == null)
            {
                if (!theConstraints.IsNullable)
                {
                    throw new ArgumentNullException("value");
                }
            }
            else
            {
                // Unboxing needs the exact type: a boxed long passed to IntType throws
                // InvalidCastException.
                T v = (T)value;
                // The bounds are inclusive. With min 0 and max 10, the value 10 passes, while 11
                // fails because 10.CompareTo(11) < 0, and -1 fails because 0.CompareTo(-1) > 0.
                if ((theConstraints.MaxValue.CompareTo(v) < 0) ||
                    (theConstraints.MinValue.CompareTo(v) > 0))
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }
        }

        /// <summary>
        /// Returns the boxed DefaultValue even when the constraints are nullable. Without
        /// constraints it returns default(T), which is 0 for the numeric types here.
        /// </summary>
        public override object GetDefaultValue(object constraints)
        {
            INumberConstraints theConstraints = constraints as INumberConstraints;

            if (theConstraints == null)
            {
                return default(T);
            }

            return theConstraints.DefaultValue;
        }

        protected interface INumberConstraints
        {
            T MinValue { get; }
            T MaxValue { get; }
            T DefaultValue { get; }
            bool IsNullable { get; }
        }

        /// <summary>
        /// The constructor does not check that min is at most max; if min is greater than max,
        /// every non-null value fails Validate.
        /// </summary>
        protected class NumberConstraints: INumberConstraints
        {
            #region Fields.

            private readonly T _minValue;
            private readonly T _maxValue;
            private readonly T _defaultValue;
            private readonly bool _nullable;

            #endregion

            #region Constructors.

            public NumberConstraints(T minValue, T maxValue, T defaultValue, bool nullable)
            {
                _minValue = minValue;
                _maxValue = maxValue;
                _defaultValue = defaultValue;
                _nullable = nullable;
            }

            #endregion

            #region INumberConstraints Members

            public T MinValue => _minValue;

            public T MaxValue => _maxValue;

            public T DefaultValue => _defaultValue;

            public bool IsNullable => _nullable;

            #endregion
        }
    }
}
