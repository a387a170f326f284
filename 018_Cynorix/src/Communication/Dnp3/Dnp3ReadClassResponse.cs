using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// response to Dnp3ReadClassRequest.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    [DataContract]
    public class Dnp3ReadClassResponse : Dnp3TransactionResponse
    {
        #region Properties (1)

        /// <summary>
        /// A list of the point values that have been requested.
        /// </summary>
        [DataMember]
        public FdtList<Dnp3PointValue> PointValues { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid identifying an asynchronous transaction response.</param>
        public Dnp3ReadClassResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        #endregion Constructors
    }
}
