/*
 * Holds fixed identifiers for a Modbus protocol: its name, its GUID text parsed lazily into a
 * Guid, and internal key strings for protocol version, manufacturer, type and revisions.
 */
namespace Telsarel.Transformers
{
    using System;

    class Definitions
    {
        public const string ProtocolIdString = "B0167ACB-A339-405C-822B-2A025A7E423C";

        private static Guid _protocolGuid = Guid.Empty;

        internal const string IdBusProtocolVersion = "IdBusProtocol";
        internal const string IdManufacturer = "IdManufacturer";
        internal const string IdTypeID = "IdTypeID";
        internal const string IdSoftwareRevision = "IdSoftwareRevision";
        internal const string IdHardwareRevision = "IdHardwareRevision";

        public const string ProtocolName = "Galvitec CBX Modbus";

        public static Guid ProtocolGuid
        {
            get
            {
                // Guid.Empty marks the GUID as not yet parsed, so the text is parsed on the first
                // read and the cached value is returned afterwards.
                if (_protocolGuid == Guid.Empty)
                    _protocolGuid = new Guid(ProtocolIdString);
                return _protocolGuid;
            }
        }
    }
}
