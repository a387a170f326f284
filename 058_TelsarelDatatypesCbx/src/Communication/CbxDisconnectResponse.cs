using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Messages of this type are used by communication modules that have responded to a disconnect request
    /// </summary>
    [DataContract]
    public class CbxDisconnectResponse : DisconnectResponse
    {
        /// <summary>
        /// Constructs a new CBX DisconnectResponse.
        /// </summary>
        public CbxDisconnectResponse()
        {
        }

        /// <summary>
        /// Constructs a new CbxDisconnectResponse with the specified communication reference.
        /// </summary>
        /// <param name="communicationReference">The communication reference assigned by the module.</param>
        public CbxDisconnectResponse(Guid communicationReference)
        {
            // The reference should match the one in the disconnect request so the reply goes to
            // the right caller.
            CommunicationReference = communicationReference;
        }
    }
}
