// Stands in for the FDT 2 standard's Cynorix.Communication.ConnectRequest: the base of a
// protocol's request to connect to a device.
using System;
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Communication
{
    [DataContract]
    public abstract class ConnectRequest : FdtDatatype<ConnectRequest>
    {
        /// <summary>
        /// The device this DTM is associated with on a dynamic protocol system.
        /// </summary>
        [DataMember]
        public Guid CommunicationReference { get; set; }

        [DataMember]
        public Guid DtmSystemTag { get; set; }

        /// <summary>
        /// The protocol the connection is made with.
        /// </summary>
        public abstract Guid ProtocolId { get; }

        /// <summary>
        /// A request that names no protocol fails verification.
        /// </summary>
        public virtual void Verify()
        {
            if (ProtocolId == Guid.Empty)
            {
                throw new VerifyException(GetType().Name + ": the protocol id is not set.");
            }
        }
    }
}
