using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3AssignClassResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3AssignClassResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3AssignClassResponse : Dnp3TransactionResponse
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        public Dnp3AssignClassResponse(Guid communicationReference) : base(communicationReference) { }

        #endregion Constructors
    }
}
