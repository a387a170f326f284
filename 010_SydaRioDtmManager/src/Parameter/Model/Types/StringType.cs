/*
 * String type descriptor whose constraints carry a maximum length and a default value. Validation
 * applies only when the constraints come from this class's own factories. A maximum length of zero
 * or less means no limit, which is what DefaultConstraints sets up, together with an empty-string
 * default.
 */
namespace SydaRio.DtmManager.Parameter.Model.Types
{
    using System;
    using System.IO;

    using SydaRio.DtmManager.Parameter.Model.Types.Common;

    public class StringType : TypeInfoBase
    {
        /// <summary>
        /// Private, so only Constraints and DefaultConstraints can create instances that Validate
        /// and GetDefaultValue recognise.
        /// </summary>
        private sealed class StringConstraints
        {
            private readonly int _maxLength;
            private readonly string _defaultValue;    

            public StringConstraints(int maxLength, string defaultValue)
            {
                this._maxLength = maxLength;
                this._defaultValue = defaultValue;
            }

            public int MaxLength
            {
                get
                {
                    return _maxLength;
                }
            }

            public string DefaultValue
            {
                get
                {
                    return _defaultValue;
                }
            }
        }

        public static object Constraints(int maxLength, string defaultValue)
        {
            return new StringConstraints(maxLength, defaultValue);
        }

        public static object DefaultConstraints()
        {
            return new StringConstraints(0, string.Empty);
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
            var stringConstraints = constraints as StringConstraints;
            if (stringConstraints == null)
            {
                // Without recognisable constraints every value is accepted, including null and
                // non-strings.
                return;
            }

            var s = value as string;
            // With constraints present, null is rejected together with non-string values.
            if (s == null)
            {
                throw new ArgumentException(string.Format("value should be {0} type.", typeof(string).AssemblyQualifiedName), "value");
            }

            // With MaxLength 3, "abc" passes and "abcd" throws, reporting the actual length 4.
            if (stringConstraints.MaxLength > 0 && stringConstraints.MaxLength < s.Length)
            {
                throw new ArgumentOutOfRangeException("value", s.Length, "Invalid String Length.");
            }
        }

        public override object GetDefaultValue(object constraints)
        {
            var stringConstraints = constraints as StringConstraints;
            if (stringConstraints == null)
            {
                // Unlike the numeric types, a missing constraint yields null rather than an empty
                // string.
                return null;
            }

            return stringConstraints.DefaultValue;
        }
    }
}
