using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ReadVirtualTerminalRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3ReadVirtualTerminalRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3ReadVirtualTerminalRequest : Dnp3TransactionRequest
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3ReadVirtualTerminalRequest(String id)
            : base(id)
        {
        }

        #endregion Constructors
    }
}
