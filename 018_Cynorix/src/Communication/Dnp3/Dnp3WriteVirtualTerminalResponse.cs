using System;
using Cynorix.Communication;
using System.Runtime.Serialization;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a TransactionResponse message and its description.
    /// Specific for DNP3 DA Protocol.
    /// (This feature has not been clearly defined due to the lack of appropriate descriptions in the specification.
    /// This can lead to unpredictable or strange behavior.)
    /// </summary>
    /// <remarks>
    /// This Datatype describes a TransactionResponse.
    /// </remarks>
    [DataContract]
    public class Dnp3WriteVirtualTerminalResponse : Dnp3TransactionResponse
    {
        #region Properties (2)

        /// <summary>
        /// The one-argument constructor leaves Point at 0 and ReturnMessage null.
        /// </summary>
        [DataMember]
        public UInt16 Point { get; set; }
        [DataMember]
        public Byte[] ReturnMessage { get; set; }

        #endregion Properties

        #region Constructors (2)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        public Dnp3WriteVirtualTerminalResponse(Guid communicationReference)
            : base(communicationReference)
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="communicationReference">A Guid representing an identifier for the asynchronous transaction.</param>
        /// <param name="point">The number of virtual terminal.</param>
        /// <param name="message">A Byte[] that contains data to be written.</param>
        public Dnp3WriteVirtualTerminalResponse(Guid communicationReference, UInt16 point, byte[] message)
            : base(communicationReference)
        {
            this.Point = point;
            // The array is kept by reference and not copied.
            this.ReturnMessage = message;
        }

        #endregion Constructors

    }
}
