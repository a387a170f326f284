/*
 * Pairs a required UInt16 point number with a UInt32 counter value for serialization.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3CounterPoint : FdtDatatype<Dnp3CounterPoint>
    {
        [DataMember(IsRequired = true)]
        public UInt16 PointNumber { get; set; }
        /// <summary>
        /// Not marked required, so an absent value deserializes as 0.
        /// </summary>
        [DataMember]
        public UInt32 PointValue { get; set; }
    }
}
