/*
 * Response to a counter write carrying only the inherited status and reference.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3WriteCountersResponse : Dnp3TransactionResponse
    {
        public Dnp3WriteCountersResponse(Guid communicationReference) : base(communicationReference)
        {
        }
    }
}
