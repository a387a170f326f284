/*
 * Abstract base for control requests, holding the UInt16 point number and function code that the
 * derived requests share.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public abstract class Dnp3ControlPointRequest : FdtDatatype<Dnp3ControlPointRequest>
    {
        [DataMember]
        public UInt16 PointNumber { get; set; }
        [DataMember]
        public Dnp3FunctionCode FunctionCode { get; set; }
    }
}
