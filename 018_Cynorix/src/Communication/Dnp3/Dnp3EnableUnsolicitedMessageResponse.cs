using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3EnableUnsolicitedMessageResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3EnableUnsolicitedMessageResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3EnableUnsolicitedMessageResponse : Dnp3TransactionResponse
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        public Dnp3EnableUnsolicitedMessageResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        #endregion Constructors
    }
}
