/*
 * Control request that adds a control-block type, a count and on and off times to the inherited
 * point fields.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3ControlBinaryPointRequest : Dnp3ControlPointRequest
    {
        [DataMember]
        public Dnp3CrobType CrobType { get; set; }
        /// <summary>
        /// A Byte, so the count is limited to 0 to 255.
        /// </summary>
        [DataMember]
        public Byte Count { get; set; }
        [DataMember]
        public UInt32 OnTime { get; set; }
        [DataMember]
        public UInt32 OffTime { get; set; }
    }
}
