using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dnp3;
using Cynorix.Dtm.Network.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Class for the representation of DNP point value.
    /// </summary>
    [DataContract]
    public class Dnp3PointValue : FdtDatatype<Dnp3PointValue>
    {
        #region Properties (7)

        /// <summary>
        /// Without IsRequired, omitted members fall back to their defaults, and the nullable
        /// members fall back to null.
        /// </summary>
        [DataMember]
        public Dnp3PointType PointType { get; set; }
        /// <summary>
        /// Index of point.
        /// List of indexes is included in DeviceDescription.
        /// </summary>
        [DataMember]
        public UInt16 PointIndex { get; set; }
        /// <summary>
        /// Value of point are maybe Analog or Binary.
        /// </summary>
        [DataMember]
        public Dnp3PointVariant PointValue { get; set; }
        /// <summary>
        /// Class the point is associated with.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Nullable<Dnp3PointClass> PointClass { get; set; }
        /// <summary>
        /// Flags the point is associated with.
        /// </summary>
        /// <example>Online, Restart, CommFail, Remote Forced, Local Forced, PointSpecific1, PointSpecific2, Chatter Filter</example>
        [DataMember(IsRequired = false)]
        public Nullable<Dnp3PointFlag> PointFlag { get; set; }
        /// <summary>
        /// Timestamp of when the was point recorded.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Nullable<DateTime> TimeStamp { get; set; }
        /// <summary>
        /// Defaults to false when omitted.
        /// </summary>
        [DataMember]
        public Boolean Event { get; set; }

        #endregion Properties
    }
}
