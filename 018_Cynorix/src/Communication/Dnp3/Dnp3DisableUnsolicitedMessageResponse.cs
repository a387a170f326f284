using System;
using System.Runtime.Serialization;
using Cynorix.Communication;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3DisableUnsolicitedMessageResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3DisableUnsolicitedMessageResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3DisableUnsolicitedMessageResponse : Dnp3TransactionResponse
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        public Dnp3DisableUnsolicitedMessageResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        #endregion Constructors
    }
}
