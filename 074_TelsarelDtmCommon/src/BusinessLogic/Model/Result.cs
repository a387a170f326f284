/*
 * Optional value wrapper: the struct either holds a value or is empty, and reading Value on an
 * empty one throws. Empty and default(Result<T>) are the same state, and equality compares both
 * the flag and the value.
 */
using System;
using System.Collections.Generic;


namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Encapuslates a optional result.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public struct Result<T> : IEquatable<Result<T>>
    {
        /// <summary>
        /// Empty is the default struct, with _containsValue false, so any default(Result&lt;T&gt;)
        /// equals it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes",
            Justification = "I believe it is helpful here.")]
        public static readonly Result<T> Empty = new Result<T>();

        private readonly T _value;

        private readonly bool _containsValue;

        public Result(T value)
        {
            _value = value;
            // Set even when value is null, so a Result holding null is not empty.
            _containsValue = true;
        }

        public bool ContainsValue
        {
            get { return _containsValue; }
        }

        public T Value
        {
            get
            {
                if (_containsValue == false)
                {
                    throw new InvalidOperationException("Result does not contain a value.");
                }

                return _value;
            }
        }

        public static bool operator ==(Result<T> left, Result<T> right)
        {
            return left.Equals(right);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates",
            Justification = "Hard to do with generics.")]
        public static implicit operator Result<T>(T value)
        {
            // Lets a plain T be used where a Result<T> is expected; a null reference converts to a
            // non-empty result holding null.
            return new Result<T>(value);
        }

        public static bool operator !=(Result<T> left, Result<T> right)
        {
            return !left.Equals(right);
        }

        public bool Equals(Result<T> other)
        {
            // Two empty results are equal because both _value fields are default(T). For example,
            // new Result<int>(0) differs from Empty only in the flag, so they are not equal.
            return _containsValue.Equals(other._containsValue) && EqualityComparer<T>.Default.Equals(_value, other._value);
        }

        public override bool Equals(object obj)
        {
            if (!ReferenceEquals(null, obj))
            {
                return obj is Result<T> && Equals((Result<T>)obj);
            }

            return false;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the flag hash with the value hash; unchecked lets the product wrap
                // instead of throwing.
                return (_containsValue.GetHashCode() * 397) ^ EqualityComparer<T>.Default.GetHashCode(_value);
            }
        }
    }
}
