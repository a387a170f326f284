using Cynorix.Communication;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus
{
    /// <summary>
    /// Response class used to connect a normal SystemBus device.
    /// </summary>
    [DataContract]
    public class SystemBusConnectResponse : ConnectResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusConnectResponse"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SystemBusConnectResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemBusConnectResponse"/> class.
        /// </summary>
        /// <param name="communicationReference">The communication reference.</param>
        public SystemBusConnectResponse(Guid communicationReference)
        {
            // The reference from the matching connect request; later transactions and the
            // disconnect use this value to name the connection.
            CommunicationReference = communicationReference;
        }
    }
}
