using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Messages of this type are used when a communication module completes a connect request.
    /// </summary>
    [DataContract]
    public class CbxConnectResponse : ConnectResponse
    {
        /// <summary>
        /// Constructs a new CBX ConnectResponse.
        /// </summary>
        public CbxConnectResponse()
        {
        }

        /// <summary>
        /// Constructs a new CbxConnectResponse with the specified CommunicationReference.
        /// </summary>
        /// <param name="communicationReference">The communication reference provided by the DTM.</param>
        public CbxConnectResponse(Guid communicationReference)
        {
            // The reference should echo the one the DTM supplied so the connect reply can be
            // matched to its request.
            CommunicationReference = communicationReference;
        }
    }
}
