using Cynorix.Communication;
using Telsarel.Datatypes.URSystemBus.Network;
using System;
using System.Runtime.Serialization;

namespace Telsarel.Datatypes.URSystemBus
{
    /// <summary>
    /// Defines the Connect-Request for the SystemBus VCI.
    /// </summary>
    [DataContract]
    public class SytemBusConnectRequest : ConnectRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SytemBusConnectRequest"/> class.
        /// This is required for serialization.
        /// </summary>
        //// Parameterless constructor required, when the class is to be de-/serialized.
        public SytemBusConnectRequest()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SytemBusConnectRequest"/> class.
        /// </summary>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="address">The address.</param>
        public SytemBusConnectRequest(Guid dtmSystemTag, SystemBusDeviceAddress address)
        {
            // Only the tag and address are set here; the protocol id always comes from the
            // overriding property.
            DtmSystemTag = dtmSystemTag;
            Address = address;
        }

        /// <summary>
        /// Gets the protocol identifier.
        /// </summary>
        [DataMember]
        public override Guid ProtocolId
        {
            // Fixed for every instance, so the request always names this protocol whatever was
            // deserialized; the getter has no setter to overwrite it.
            get { return SystemBusInfo.ProtocolId; }
        }

        /// <summary>
        /// Gets or sets the device address (see <see cref="SystemBusDeviceAddress"/>).
        /// </summary>
        [DataMember(IsRequired = true)]
        public SystemBusDeviceAddress Address { get; set; }
    }
}
