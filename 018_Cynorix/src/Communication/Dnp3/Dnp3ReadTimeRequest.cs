using System;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3ReadTimeRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3ReadTimeRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3ReadTimeRequest : Dnp3TransactionRequest
    {
        #region Properties (1)

        /// <summary>
        /// Defaults to false when it is not set or is omitted.
        /// </summary>
        [DataMember]
        public Boolean ReadUTC { get; set; }

        #endregion Properties

        #region Constructors (2)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3ReadTimeRequest(String id) : base(id) { }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        /// <param name="readUTC">This flag indicates whether the DTM application should read the device time in local time or UTC time.</param>
        public Dnp3ReadTimeRequest(String id, Boolean readUTC) : base(id) { this.ReadUTC = readUTC; }

        #endregion Constructors

    }
}
