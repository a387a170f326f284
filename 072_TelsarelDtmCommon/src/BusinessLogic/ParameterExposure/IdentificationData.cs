/*
 * Holds a device's display identity: its name, description, image path and four label/value pairs
 * for the primary and extended display lines. It is a data contract value type. Equality compares
 * all seven members by value, and the hash code combines the same seven, so equal instances hash
 * alike. The == and != operators go through the typed Equals.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    [DataContract]
    public struct IdentificationData
    {
        /// <summary>
        /// IsRequired = false lets deserialization accept data that leaves this member out, and the
        /// string then stays null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string DeviceName
        {
            get; set;
        }

        [DataMember(IsRequired = false)]
        public string DeviceDescription
        {
            get; set;
        }


        [DataMember(IsRequired = false)]
        public string DeviceImagePath
        {
            get; set;
        }

        /// <summary>
        /// A line missing from the data stays a default pair with null Key and Value, and it still
        /// equals another default pair.
        /// </summary>
        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> PrimaryAreaThirdLine
        {
            get; set;
        }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaFirstLine
        {
            get; set;
        }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaSecondLine
        {
            get; set;
        }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaThirdLine
        {
            get; set;
        }

        #region External Methods

        public static bool operator ==(IdentificationData left, IdentificationData right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(IdentificationData left, IdentificationData right)
        {
            return !left.Equals(right);
        }

        public bool Equals(IdentificationData other)
        {
            // string.Equals is ordinal, and two nulls count as equal. The static object.Equals on
            // the image path gives the same result for strings.
            return string.Equals(DeviceName, other.DeviceName) && string.Equals(DeviceDescription, other.DeviceDescription) && Equals(DeviceImagePath, other.DeviceImagePath) &&
                PrimaryAreaThirdLine.Equals(other.PrimaryAreaThirdLine) && ExtendedAreaFirstLine.Equals(other.ExtendedAreaFirstLine) && ExtendedAreaSecondLine.Equals(other.ExtendedAreaSecondLine) &&
                ExtendedAreaThirdLine.Equals(other.ExtendedAreaThirdLine);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiplication wrap around instead of throwing under a
            // checked build.
            unchecked
            {
                // Null strings add 0 rather than throwing. Multiplying by 397 before each XOR
                // makes member order matter, so swapping name and description usually changes the
                // hash.
                var hashCode = DeviceName?.GetHashCode() ?? 0;
                hashCode = (hashCode*397) ^ (DeviceDescription?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (DeviceImagePath?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ PrimaryAreaThirdLine.GetHashCode();
                hashCode = (hashCode*397) ^ ExtendedAreaFirstLine.GetHashCode();
                hashCode = (hashCode*397) ^ ExtendedAreaSecondLine.GetHashCode();
                hashCode = (hashCode*397) ^ ExtendedAreaThirdLine.GetHashCode();
                return hashCode;
            }
        }

        public override bool Equals(object obj)
        {
            // Null gives false, and so does a boxed value of another type, because the cast runs
            // only after the type test passes.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            return obj is IdentificationData && Equals((IdentificationData)obj);
        }

        #endregion
    }
}
