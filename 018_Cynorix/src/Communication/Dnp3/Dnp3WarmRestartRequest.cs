using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3WarmRestartRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3WarmRestartRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3WarmRestartRequest : Dnp3TransactionRequest
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3WarmRestartRequest(String id)
            : base(id)
        {
        }
        #endregion Constructors
    }
}
