using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;
using Cynorix.Dnp3;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ReadPoints message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3ReadPoints.
    /// </remarks>
    [DataContract]
    public class Dnp3ReadPointsRequest : Dnp3TransactionRequest
    {
        #region Properties (2)

        ///<summary>
        ///Flag to indicate if status and quality of points should also be read.
        ///</summary>
        [DataMember]
        public Boolean ReturnFlags { get; set; }

        /// <summary>
        /// Ranges of points to be read from a device.
        /// </summary>
        [DataMember(IsRequired = true)]
        public FdtList<Dnp3PointRange> PointRanges { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3ReadPointsRequest(String id) : base(id) { }

        #endregion Constructors
    }
}
