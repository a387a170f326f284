using System;
using System.Runtime.Serialization;
using Cynorix.Datatypes;

namespace Cynorix.Communication.Dnp3
{
    /// <summary>
    /// Attributes specific for a Dnp3WriteVirtualTerminalRequest message and its description.
    /// Specific for DNP3 DA Protocol.
    /// (This feature has not been clearly defined due to the lack of appropriate descriptions in the specification.
    /// This can lead to unpredictable or strange behavior.)
    /// </summary>
    /// <remarks>
    /// This Datatype describes a Dnp3WriteVirtualTerminalRequest.
    /// </remarks>
    [DataContract]
    public class Dnp3WriteVirtualTerminalRequest : Dnp3TransactionRequest
    {
        #region Properties (2)

        /// <summary>
        /// The one-argument constructor leaves Point at 0 and Message null.
        /// </summary>
        [DataMember]
        public UInt16 Point { get; set; }
        [DataMember]
        public Byte[] Message { get; set; }

        #endregion Properties

        #region Constructors (2)

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        public Dnp3WriteVirtualTerminalRequest(String id)
            : base(id)
        {
        }

        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="id">A string representing an identifier for the asynchronous transaction.</param>
        /// <param name="point">The Virtual Terminal point to write.</param>
        /// <param name="message">A Byte[] that contains data to be written.</param>
        public Dnp3WriteVirtualTerminalRequest(String id, UInt16 point, byte[] message)
            : base(id)
        {
            this.Point = point;
            // The array is kept by reference, so any later change by the caller shows up in this
            // message.
            this.Message = message;
        }

        #endregion Constructors
    }

}
