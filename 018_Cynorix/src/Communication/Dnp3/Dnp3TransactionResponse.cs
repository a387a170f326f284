/*
 * Abstract base for the DNP3 transaction responses that adds a required response status and sets
 * the communication reference once, in its only constructor.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Datatypes;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public abstract class Dnp3TransactionResponse : TransactionResponse
    {
        #region Properties (1)

        [DataMember(IsRequired = true)]
        public Dnp3ResponseStatus ResponseStatus { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Protected and the only constructor, so every derived response must pass its reference
        /// through base(communicationReference).
        /// </summary>
        protected Dnp3TransactionResponse(Guid communicationReference)
        {
            this.CommunicationReference = communicationReference;
        }

        /// <summary>
        /// Adds no checks; only the base verification runs.
        /// </summary>
        public override void Verify()
        {
            base.Verify();
        }
        #endregion Constructors
    }
}
