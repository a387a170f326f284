/*
 * Transaction request with three independent class flags; the constructor sets only the
 * transaction id, so every flag starts false.
 */
using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    [DataContract]
    public class Dnp3DisableUnsolicitedMessageRequest : Dnp3TransactionRequest
    {
        #region Properties (3)

        /// <summary>
        /// None of the flags is required, so any flag missing from serialized input is read as
        /// false.
        /// </summary>
        [DataMember]
        public Boolean Class1 { get; set; }
        [DataMember]
        public Boolean Class2 { get; set; }
        [DataMember]
        public Boolean Class3 { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3DisableUnsolicitedMessageRequest(String id)
            : base(id)
        {
        }

        #endregion Constructors
    }
}
