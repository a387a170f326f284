using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3WriteStringsRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3WriteStringsRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3WriteStringsRequest : Dnp3TransactionRequest
    {
        #region Properties (1)

        /// <summary>
        /// The points to be written.
        /// </summary>
        [DataMember]
        public FdtList<Dnp3StringPoint> Points { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3WriteStringsRequest(String id)
            : base(id)
        {
        }
        #endregion Constructors

    }
}
