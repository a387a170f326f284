using System;
using System.Runtime.Serialization;
using Cynorix.Communication;

namespace Telsarel.Datatypes.Cbx.Communication
{
    /// <summary>
    /// Represents a CBX-specific connect request. This is used as the parameter 
    /// when calling the Connect method of IConnectionHost. It is up to the
    /// protocol-specific communication interface to determine how to connect.
    /// </summary>
    [DataContract]
    public class CbxConnectRequest : ConnectRequest
    {
        /// <summary>
        /// Creates a new CbxConnectRequest
        /// </summary>
        public CbxConnectRequest()
        {
        }
        /// <summary>
        /// Creates a new CbxConnectRequest with the specified DtmSystemTag and the connection string
        /// </summary>
        /// <param name="dtmSystemTag">The system tag identifying the device to communicate with.</param>
        /// <param name="deviceId">The device id</param>
        public CbxConnectRequest(Guid dtmSystemTag, string deviceId)
        {
            // The device id is kept as passed, without checks, and only the communication module
            // interprets it.
            DtmSystemTag = dtmSystemTag;
            DeviceId = deviceId;
        }

        /// <summary>
        /// Returns the protocol id <see cref="CbxInfo.ProtocolId"/>.
        /// </summary>
        [DataMember]
        public override Guid ProtocolId
        {
            // The getter always returns the CBX id, and there is no setter, so a different id
            // cannot be set on this request.
            get
            {
                return CbxInfo.ProtocolId;
            }
        }

        /// <summary>
        /// Gets or sets the device id. This is a string and is specific to the communication module.
        /// </summary>
        [DataMember]
        public string DeviceId { get; set; }
    }
}
