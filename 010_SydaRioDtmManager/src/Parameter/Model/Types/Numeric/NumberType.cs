/*
 * Numeric type descriptors built on NumberType<T>. Each concrete class offers two static factories
 * that build a NumberConstraints for its own T, returned as object. NumberType<T> later recognises
 * that object through INumberConstraints to check values and supply defaults. Because the nested
 * types belong to each closed generic, constraints made by IntType are not INumberConstraints for
 * ByteType. Passing them across makes Validate skip its checks and GetDefaultValue return
 * default(T).
 */
namespace SydaRio.DtmManager.Parameter.Model.Types.Numeric
{
    using System;
    using System.IO;

    using SydaRio.DtmManager.Parameter.Model.Types.Common;
    
    public class ByteType : NumberType<byte>
    {
        public static object Constraints(byte minValue, byte maxValue, byte defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        /// <summary>
        /// Full range of the type with a default of 0, which lies inside the range for every
        /// numeric type here, so construction cannot fail.
        /// </summary>
        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(byte.MinValue, byte.MaxValue, default(byte), nullable);
        }
    }

    public class DoubleType : NumberType<double>
    {
        public static object Constraints(double minValue, double maxValue, double defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(double.MinValue, double.MaxValue, default(double), nullable);
        }
    }

    public class FloatType : NumberType<float>
    {
        public static object Constraints(float minValue, float maxValue, float defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(float.MinValue, float.MaxValue, default(float), nullable);
        }
    }

    public class IntType : NumberType<int>
    {
        public static object Constraints(int minValue, int maxValue, int defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(int.MinValue, int.MaxValue, default(int), nullable);
        }
    }

    public class LongType : NumberType<long>
    {
        public static object Constraints(long minValue, long maxValue, long defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(long.MinValue, long.MaxValue, default(long), nullable);
        }
    }
    
    public class SByteType : NumberType<sbyte>
    {
        public static object Constraints(sbyte minValue, sbyte maxValue, sbyte defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(sbyte.MinValue, sbyte.MaxValue, default(sbyte), nullable);
        }
    }

    public class ShortType : NumberType<short>
    {
        public static object Constraints(short minValue, short maxValue, short defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(short.MinValue, short.MaxValue, default(short), nullable);
        }
    }

    public class UIntType : NumberType<uint>
    {
        public static object Constraints(uint minValue, uint maxValue, uint defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(uint.MinValue, uint.MaxValue, default(uint), nullable);
        }
    }

    public class ULongType : NumberType<ulong>
    {
        public static object Constraints(ulong minValue, ulong maxValue, ulong defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(ulong.MinValue, ulong.MaxValue, default(ulong), nullable);
        }
    }

    public class UShortType : NumberType<ushort>
    {
        public static object Constraints(ushort minValue, ushort maxValue, ushort defaultValue, bool nullable)
        {
            return new NumberConstraints(minValue, maxValue, defaultValue, nullable);
        }

        public static object DefaultConstraints(bool nullable)
        {
            return new NumberConstraints(ushort.MinValue, ushort.MaxValue, default(ushort), nullable);
        }
    }

    public abstract class NumberType<T> : TypeInfoBase where T : IComparable
    {
        /// <summary>
        /// Bounds and default for one numeric type; the constructor enforces min &lt;= default
        /// &lt;= max, so every instance is internally consistent.
        /// </summary>
        protected class NumberConstraints : INumberConstraints
        {
            private readonly T _minValue;
            private readonly T _maxValue;
            private readonly T _defaultValue;
            private readonly bool _nullable;
            public NumberConstraints(T minValue, T maxValue, T defaultValue, bool nullable)
            {
                // For example, min 0, max 10 and default 20 throws, while 0, 10 and 5 is accepted;
                // equal bounds such as 3, 3 and 3 are allowed.
                if (minValue.CompareTo(maxValue) > 0)
                {
                    throw new ArgumentException("The minValue should be less than or equal with the maxValue.");
                }

                if(defaultValue.CompareTo(minValue) < 0 || defaultValue.CompareTo(maxValue) > 0)
                {
                    throw new ArgumentException("The default value should be in between the minValue and the maxValue");
                }

                this._minValue = minValue;
                this._maxValue = maxValue;
                this._defaultValue = defaultValue;
                this._nullable = nullable;
            }

            public T MinValue
            {
                get 
                { 
                    return _minValue;
                }
            }

            public T MaxValue 
            {
                get
                {
                    return _maxValue;
                }
            }

            public T DefaultValue
            {
                get
                {
                    return _defaultValue;
                }
            }

            public bool IsNullable
            {
                get 
                {
                    return _nullable;
                }
            }
        }

        /// <summary>
        /// Protected view used by Validate and GetDefaultValue to recognise constraints created by
        /// this same closed generic type.
        /// </summary>
        protected interface INumberConstraints
        {
            T MinValue {get;}
            T MaxValue { get; }
            T DefaultValue { get; }
            bool IsNullable { get; }

        }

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
            // The check is exact: a boxed long passed to IntType fails here even if the number
            // would fit, and null passes on to the nullability check.
            if (value != null && value.GetType() != typeof(T))
            {
                throw new ArgumentException(string.Format("Invalid value type. The value should be the {0} type.", typeof(T).AssemblyQualifiedName), "value");
            }

            var numberConstraints = constraints as INumberConstraints;
            // Without recognisable constraints only the type check applies, so any value of type
            // T, and null, is accepted.
            if (numberConstraints == null)
            {
                return;
            }

            if (value == null)
            {
                if (!numberConstraints.IsNullable)
                {
                    throw new ArgumentNullException("value");
                }
            }
            else
            {
                var v = (T)value;
                // Bounds are inclusive: with 0 to 10, the value 10 passes and 11 throws.
                // Double.CompareTo ranks NaN below every number, so a NaN double fails the lower
                // bound.
                if (numberConstraints.MaxValue.CompareTo(v) < 0 || numberConstraints.MinValue.CompareTo(v) > 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
            }
        }

        /// <summary>
        /// Returns the constraints' default, boxed, or default(T) such as 0 when none are
        /// recognised; a nullable constraint still yields a non-null default.
        /// </summary>
        public override object GetDefaultValue(object constraints)
        {
            var numberConstraints = constraints as INumberConstraints;
            if (numberConstraints == null)
            {
                return default(T);
            }

            return numberConstraints.DefaultValue;
        }
    }
}
