using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ColdRestartRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3ColdRestartRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3ColdRestartRequest : Dnp3TransactionRequest
    {
        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3ColdRestartRequest(String id)
            : base(id)
        {
        }

        #endregion Constructors
    }
}
