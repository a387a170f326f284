using Cynorix.Communication;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus
{
    /// <summary>
    /// Response class used to disconnect SystemBus devices.
    /// </summary>
    [DataContract]
    public class SystemBusDisconnectResponse : DisconnectResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusDisconnectResponse"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusDisconnectResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusDisconnectResponse"/> class.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        public SystemBusDisconnectResponse(Guid communicationReference)
        {
            // Echoes the reference of the connection that was closed, so the caller can match this
            // response to its request.
            CommunicationReference = communicationReference;
        }
    }
}
