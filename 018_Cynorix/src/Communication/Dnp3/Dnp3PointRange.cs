/*
 * Abstract serializable range of point indexes, bounded by a UInt16 RangeStart and RangeEnd and
 * tagged with a point type.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm.Network.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public abstract class Dnp3PointRange : FdtDatatype<Dnp3PointRange>
    {
        #region Properties (3)

        /// <summary>
        /// Both ends are UInt16, so indexes run from 0 to 65535.
        /// </summary>
        [DataMember(IsRequired = true)]
        public UInt16 RangeStart { get; set; }
        [DataMember(IsRequired = true)]
        public UInt16 RangeEnd { get; set; }
        [DataMember(IsRequired = true)]
        public Dnp3PointType PointType { get; set; }

        #endregion Properties
    }
}
