using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3FileReceiveRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// (This feature has not been clearly defined due to the lack of appropriate descriptions in the specification.
    /// This can lead to unpredictable or strange behavior.)
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3FileReceiveRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3FileReceiveRequest : Dnp3TransactionRequest
    {
        #region Properties (4)

        /// <summary>
        /// Both paths are optional in the contract and arrive as null when absent.
        /// </summary>
        [DataMember]
        public String LocalFile { get; set; }
        [DataMember]
        public String RemoteFile { get; set; }
        /// <summary>
        /// Credentials are optional, and if they are omitted both Username and Password stay null.
        /// </summary>
        [DataMember(IsRequired = false)]
        public String Username { get; set; }
        [DataMember(IsRequired = false)]
        public String Password { get; set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3FileReceiveRequest(String id)
            : base(id)
        {
        }

        #endregion Constructors
    }
}
