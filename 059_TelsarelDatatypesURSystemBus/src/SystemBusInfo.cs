using System;

namespace Telsarel.Datatypes.URSystemBus
{
    /// <summary>
    /// Provides protocol specific constants.
    /// </summary>
    public static class SystemBusInfo
    {
        /// <summary>
        /// Unique identifier of the protocol (GUID)
        /// Example: "" to Guid (81F6F5B8-7ACB-4e77-B927-E46D95B74EBE)
        /// </summary>
        public const String ProtocolIdString = "81F6F5B8-7ACB-4e77-B927-E46D95B74EBE";

        /// <summary>
        /// SystemBus spec 6.5.
        /// </summary>
        internal const String IdBusProtocolVersion = "IdBusProtocol";

        /// <summary>
        /// GSDML spec table 31.
        /// </summary>
        internal const String IdManufacturer = "IdManufacturer";

        /// <summary>
        /// GSDML spec table 31.
        /// </summary>
        internal const String IdTypeID = "IdTypeID";

        /// <summary>
        /// GSDML spec table 31.
        /// </summary>
        internal const String IdSoftwareRevision = "IdSoftwareRevision";

        /// <summary>
        /// GSDML spec table 31.
        /// </summary>
        internal const String IdHardwareRevision = "IdHardwareRevision";

        /// <summary>
        /// Protocol name (String).
        /// </summary>
        public const String ProtocolName = "Telsarel UR System Bus";

        /// <summary>
        /// Gets the UUID of the protocol (GUID 81F6F5B8-7ACB-4E77-B927-E46D95B74EBE) in binary form.
        /// </summary>
        public static Guid ProtocolId
        {
            // The parse happens once in the static field, so repeated reads return the same value
            // without reparsing the string.
            get { return _protocolGuid; }
        }


        /// <summary>
        /// Built from the string constant, so changing the string changes the protocol id seen by
        /// every request, ident and scan type.
        /// </summary>
        private static readonly Guid _protocolGuid = new Guid(ProtocolIdString);
    }
}
