/*
 * Holds a device's identifying texts, image and four optional label–value lines as a data-contract
 * value type. Equality is by value: two instances match when all seven properties match, the
 * operators delegate to Equals, and GetHashCode combines the same seven properties so equal
 * instances hash alike.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Identification of the device version.
    /// </summary>
    [DataContract]
    public struct IdentificationData
    {
        #region Properties

        /// <summary>
        /// Gets or sets the fixed device name.
        /// </summary>
        /// <value>
        /// The device name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device description.
        /// </summary>
        /// <value>
        /// The device description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string DeviceDescription { get; set; }

        /// <summary>
        /// Required in the contract, like the name and description, while the four key–value lines
        /// below are optional; an unset line keeps the default pair with null key and value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Uri DeviceImagePath { get; set; }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> PrimaryAreaThirdLine { get; set; }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaFirstLine { get; set; }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaSecondLine { get; set; }

        [DataMember(IsRequired = false)]
        public KeyValuePair<string, string> ExtendedAreaThirdLine { get; set; }

        #endregion

        #region Members

        #region Members: General

        /// <summary>
        /// Strings are compared ordinally, the Uri through static object.Equals so two null paths
        /// are equal, and each key–value pair through its default value-type equality of key and
        /// value.
        /// </summary>
        public bool Equals(IdentificationData other)
        {
            return string.Equals(DeviceName, other.DeviceName) && string.Equals(DeviceDescription, other.DeviceDescription)
                   && Equals(DeviceImagePath, other.DeviceImagePath)
                   && PrimaryAreaThirdLine.Equals(other.PrimaryAreaThirdLine)
                   && ExtendedAreaFirstLine.Equals(other.ExtendedAreaFirstLine)
                   && ExtendedAreaSecondLine.Equals(other.ExtendedAreaSecondLine) && ExtendedAreaThirdLine.Equals(other.ExtendedAreaThirdLine);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null properties contribute 0. Multiplying by 397 before each XOR makes the order
                // of properties matter, and unchecked lets the product wrap instead of throwing on
                // overflow.
                var hashCode = (DeviceName != null ? DeviceName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (DeviceDescription != null ? DeviceDescription.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (DeviceImagePath != null ? DeviceImagePath.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ PrimaryAreaThirdLine.GetHashCode();
                hashCode = (hashCode*397) ^ ExtendedAreaFirstLine.GetHashCode();
                hashCode = (hashCode*397) ^ ExtendedAreaSecondLine.GetHashCode();
                hashCode = (hashCode*397) ^ ExtendedAreaThirdLine.GetHashCode();
                return hashCode;
            }
        }

        public override bool Equals(object obj)
        {
            // Null, or any object that is not a boxed IdentificationData, never equals this
            // instance.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            return obj is IdentificationData && Equals((IdentificationData) obj);
        }

        #endregion

        #region Members: Operators

        public static bool operator ==(IdentificationData left, IdentificationData right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(IdentificationData left, IdentificationData right)
        {
            return !left.Equals(right);
        }


        #endregion

        #endregion
    }
}
