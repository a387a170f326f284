/*
 * Counter-derived point range that adds a one-byte string length, at most 255.
 */
using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3StringPointRange : Dnp3CounterPointRange
    {
        [DataMember]
        public Byte StringLength { get; set; }
    }
}
