/*
 * Transaction request that carries a list of counter points to write; the constructor sets only
 * the id.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3WriteCountersRequest : Dnp3TransactionRequest
    {
        /// <summary>
        /// Stays null until the caller assigns a list.
        /// </summary>
        [DataMember]
        public FdtList<Dnp3CounterPoint> Points { get; set; }

        public Dnp3WriteCountersRequest(String id) : base(id)
        {
        }
    }
}
