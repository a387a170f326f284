using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ReadPointsResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3ReadPointsResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3ReadPointsResponse : Dnp3TransactionResponse
    {
        #region Properties (1)

        /// <summary>
        /// A list of the points values that have been requested.
        /// </summary>
        [DataMember]
        public FdtList<Dnp3PointValue> PointValues { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid republesenting an identifier for the asynchronous transaction.</param>
        public Dnp3ReadPointsResponse(Guid communicationReference) : base(communicationReference) { }

        #endregion Constructors

    }
}
