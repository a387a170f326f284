using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Represent the result of something. The main reason behind this type is to avoid the need to
    /// use NULL and use NULL checking code. This facilitates a fluent style as seen blow.
    /// </summary>
    /// <typeparam name="T">The generic type that is contained by the Result.</typeparam>
    /// <example>
    /// paramCore.Validate(Params.Thermostat_Hysteresis)
    ///     .Match(
    ///         val => CheckValidationResult(val.Validate(), TemperatureRangeValidationFactory.CreateMessage(hyst, thermostatTemperatureRange)),
    ///         () => CheckInvalidProperties(paramCore.GetInvalidProperties(), Params.Thermostat_Hysteresis.EquipmentId)
    ///     );
    /// </example>
    public struct Result<T> : IEquatable<Result<T>>
    {
        /// <summary>
        /// Default struct value: ContainsValue is false, and Value throws.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1000:DoNotDeclareStaticMembersOnGenericTypes",
            Justification = "I believe it is helpful here.")]
        public static readonly Result<T> Empty;

        private readonly bool _containsValue;
        private readonly T _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="Result&lt;T&gt;"/> struct.
        /// </summary>
        /// <param name="value">The value.</param>
        public Result(T value)
        {
            // A Result built from null still counts as containing a value.
            _value = value;
            _containsValue = true;
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Result&lt;T&gt;"/> contains a value.
        /// </summary>
        /// <value>
        ///   <c>true</c> if contains value; otherwise, <c>false</c>.
        /// </value>
        public bool ContainsValue { get { return _containsValue; } }

        /// <summary>
        /// Returns the encapsulated value (if it exists) or throws an Exception.
        /// </summary>
        public T Value
        {
            get
            {
                if (!_containsValue)
                {
                    throw new InvalidOperationException("Result does not contain a value.");
                }
                return _value;
            }
        }

        #region Operator Overrides

        [SuppressMessage("Microsoft.Usage", "CA2225:OperatorOverloadsHaveNamedAlternates",
            Justification = "Hard to do with generics.")]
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

        #endregion

        #region IEquatable<T> Members

        public bool Equals(Result<T> other)
        {
            // Two empty results are equal, because both hold default(T).
            return _containsValue.Equals(other._containsValue) &&
                   EqualityComparer<T>.Default.Equals(_value, other._value);
        }

        #endregion

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            return obj is Result<T> && Equals((Result<T>) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // 397 is an odd prime that spreads the flag's hash before combining with the
                // value's hash.
                return (_containsValue.GetHashCode()*397) ^ EqualityComparer<T>.Default.GetHashCode(_value);
            }
        }
    }

    /// <summary>
    /// Helper class to do validation rules
    /// </summary>
    public struct ValidationResult
    {
        private bool isValid;
        private string validationError;

        /// <summary>
        /// : this() is needed to assign auto-properties from a struct constructor; the private
        /// fields are never used.
        /// </summary>
        public ValidationResult(bool valid, string validationMessage)
            : this()
        {
            IsValid = valid;
            ValidationError = validationMessage;
        }

        public bool IsValid { get; set; }
        public string ValidationError { get; set; }
    }
}
