/*
 * Holds the identification texts and image shown for a device as a data-contract value type, with
 * value equality over all seven members. The name, description and image path are marked as
 * required for serialization, and the four extra display lines are optional key/value pairs.
 * Equality and hashing both cover every member, so two instances that are equal by Equals produce
 * the same hash code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    [DataContract]
    public struct IdentificationData
    {
        [DataMember(IsRequired = true)]
        public string DeviceDescription { get; set; }

        [DataMember(IsRequired = true)]
        public Uri DeviceImagePath { get; set; }

        [DataMember(IsRequired = true)]
        public string DeviceName { get; set; }

        /// <summary>
        /// An unset pair is default(KeyValuePair&lt;string, string&gt;), with a null key and a null
        /// value, and it still takes part in equality.
        /// </summary>
        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaFirstLine { get; set; }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaSecondLine { get; set; }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaThirdLine { get; set; }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> PrimaryAreaThirdLine { get; set; }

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
            // string.Equals compares ordinally and treats two nulls as equal. The static Equals
            // used for the Uri also handles nulls on either side.
            return string.Equals(DeviceName, other.DeviceName) &&
                   string.Equals(DeviceDescription, other.DeviceDescription) &&
                   Equals(DeviceImagePath, other.DeviceImagePath) &&
                   PrimaryAreaThirdLine.Equals(other.PrimaryAreaThirdLine) &&
                   ExtendedAreaFirstLine.Equals(other.ExtendedAreaFirstLine) &&
                   ExtendedAreaSecondLine.Equals(other.ExtendedAreaSecondLine) &&
                   ExtendedAreaThirdLine.Equals(other.ExtendedAreaThirdLine);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            // A boxed value of any other type, or null, gives false instead of throwing.
            return obj is IdentificationData && Equals((IdentificationData)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor wrap on overflow instead of throwing, even in a
            // checked build.
            unchecked
            {
                // Null reference members count as 0. Each step multiplies the running hash by 397
                // before xoring in the next member, so swapping two member values changes the
                // result.
                int hashCode = (DeviceName != null ? DeviceName.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DeviceDescription != null ? DeviceDescription.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (DeviceImagePath != null ? DeviceImagePath.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (PrimaryAreaThirdLine.GetHashCode());
                hashCode = (hashCode * 397) ^ (ExtendedAreaFirstLine.GetHashCode());
                hashCode = (hashCode * 397) ^ (ExtendedAreaSecondLine.GetHashCode());
                hashCode = (hashCode * 397) ^ (ExtendedAreaThirdLine.GetHashCode());
                return hashCode;
            }
        }
    }
}
