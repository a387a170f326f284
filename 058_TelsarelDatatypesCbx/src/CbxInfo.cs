using System;

namespace Telsarel.Datatypes.Cbx
{
    /// <summary>
    /// Defines static members that provide information about the CBX protocol
    /// </summary>
    public static class CbxInfo
    {
        /// <summary>
        /// Default 32 character protocol identification string
        /// </summary>
        public const string ProtocolIdString = "CF811533-185F-4235-A1AE-9ED5B6F9E8FF";
        /// <summary>
        /// The name of this protocol. This will appear in FDT/DTM catalog.
        /// </summary>
        public const string ProtocolName = "Weidmüller CBX";

        /// <summary>
        /// These keys label the ident and scan values, and the scan and ident types use the same
        /// key for each field so they line up.
        /// </summary>
        internal const string IdBusProtocolVersion = "IdBusProtocol";
        internal const string IdManufacturer = "IdManufacturer";
        internal const string IdTypeID = "IdTypeID";
        internal const string IdSoftwareRevision = "IdSoftwareRevision";
        internal const string IdHardwareRevision = "IdHardwareRevision";

        /// <summary>
        /// The GUID is parsed once when the class is first used, so a malformed ProtocolIdString
        /// fails the type initializer and every later access to CbxInfo throws.
        /// </summary>
        private static readonly Guid _protocolGuid = new Guid(ProtocolIdString);

        /// <summary>
        /// A globally unique protocol identifier
        /// </summary>
        public static Guid ProtocolId
        {
            get
            {
                return _protocolGuid;
            }
        }
    }
}
