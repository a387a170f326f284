using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a "ChangeConnectionDetection" transaction response.
    /// </summary>
    [DataContract]
    public class CbxChangeConnectionDetectionResponse : TransactionResponse
    {
        /// <summary>
        /// Constructs a new CBX "ChangeConnectionDetected" transaction response.
        /// </summary>
        public CbxChangeConnectionDetectionResponse()
        {
        }

        /// <summary>
        /// Constructs a new CBX "ChangeConnectionDetected" transaction response with the 
        /// specified communication reference.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        public CbxChangeConnectionDetectionResponse(Guid communicationReference)
        {
            // The reference should be the one from the matching request so the caller can pair
            // this response with it. Success stays false unless it is set.
            CommunicationReference = communicationReference;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the transaction was successful.
        /// </summary>
        [DataMember]
        public bool Success { get; set; }
    }
}
