using System;

namespace Telsarel.CANopen.DataTypes
{
    /// <summary>
    /// Contains constant information for library and dtm from the CanOpen.DataTypes component
    /// </summary>
    public static class CanOpenInfo
    {
        /// <summary>
        /// Name of the protocol 
        /// </summary>
        public const string ProtocolName = "Weidmüller Local Bus";

        /// <summary>
        /// ProtocolId of the FdtList with the value: "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893"
        /// </summary>
        public const string ProtocolIdString = "D1FE5AC4-8DAD-4FA0-A271-002AC91AE893";

        /// <summary>
        /// Id for the Software Revision of the Device Identification File
        /// </summary>
        internal const string IdSoftwareRevision = "Software Revision";

        /// <summary>
        /// Id for the Hardware RevisionIdString of the Device Identification File
        /// </summary>
        internal const string IdHardwareRevision = "Hardware Revision";

        /// <summary>
        /// Id for the Device Name of the Device Identification File
        /// </summary>
        internal const string IdDeviceName = "Device Name";

        /// <summary>
        /// Static constructor for initializing the <see cref="ProtocolGuid"/>
        /// </summary>
        static CanOpenInfo()
        {
            // Parsed once per AppDomain from the string constant, so ProtocolIdString and
            // ProtocolGuid always agree. A malformed constant would throw here and make the whole
            // type unusable through a TypeInitializationException. Every GetProtocolId override
            // and ConnectRequest.ProtocolId return this value, so changing the string changes the
            // protocol id of every message.
            ProtocolGuid = new Guid(ProtocolIdString);
        }

        /// <summary>
        /// ProtocolID of the FdtList as <see cref="Guid"/>
        /// </summary>
        public static Guid ProtocolGuid { get; private set; }
    }
}
