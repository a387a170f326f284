/*
 * Wraps either a value or an error description in one immutable struct. A result made from a value
 * reports ContainsValue true; error results and Empty contain none, and reading Value from them
 * throws. Equality and hash code look only at the value flag and the value, never at
 * ErrorDescription.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// This represents the result of an operation, which does not need an own type.
    /// </summary>
    /// <typeparam name="T">Type of the result.</typeparam>
    public struct Result<T> : IEquatable<Result<T>>
    {
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes", Justification = "I believe it is helpful here.")]
        public static readonly Result<T> Empty;

        private readonly bool _containsValue;
        private readonly T _value;

        public Result(T value)
        {
            this._value = value;
            this._containsValue = true;
            this.ErrorDescription = string.Empty;
        }

        public static Result<T> CreateErrorResult(string errorDescription)
        {
            // Only ErrorDescription is set, so _containsValue stays false and _value is
            // default(T).
            return new Result<T>
            {
                ErrorDescription = errorDescription
            };
        }

        public bool ContainsValue
        {
            get { return this._containsValue; }
        }

        public string ErrorDescription { get; private set; }

        public T Value
        {
            get
            {
                if (!this._containsValue)
                {
                    throw new InvalidOperationException("Result does not contain a value.");
                }

                return this._value;
            }
        }

        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates", Justification = "Hard to do with generics.")]
        public static implicit operator Result<T>(T value)
        {
            return new Result<T>(value);
        }

        public static bool operator ==(Result<T> left, Result<T> right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Result<T> left, Result<T> right)
        {
            return !left.Equals(right);
        }

        public bool Equals(Result<T> other)
        {
            // ErrorDescription is ignored, so two error results with different messages compare
            // equal, and an error result equals Empty.
            return this._containsValue.Equals(other._containsValue) && EqualityComparer<T>.Default.Equals(this._value, other._value);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            return obj is Result<T> && this.Equals((Result<T>)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Mixes the same two fields that Equals compares, so equal results hash alike.
                return (this._containsValue.GetHashCode()*397) ^ EqualityComparer<T>.Default.GetHashCode(this._value);
            }
        }
    }
}
