/*
 * Holds the labels for device identification values, plus the protocol name and id; the id string
 * is parsed into a static Guid once.
 */
using System;

namespace Cynorix.Dnp3
{
    public abstract class Dnp3Constants
    {
        /// <summary>
        /// Used as the manufacturer label by the scan info, and repeated as a literal by the ident
        /// info.
        /// </summary>
        public const String ManufacturerIdLabel = "Manufacturer ID";
        public const String DeviceTypeLabel = "Device Type";
        public const String SoftwareRevisionLabel = "Software Revision";
        public const String HardwareRevisionLabel = "Hardware Revision";
        public const String SerialNumberLabel = "Serial Number";
        public const String ProductNameModelLabel = "Product Name & Model";
        /// <summary>
        /// This label and the next two tag the protocol-specific entries in the scan info.
        /// </summary>
        public const String LocationNameLabel = "user-assigned location";
        public const String IdCodeNumberLabel = "user-assigned code/number";
        public const String DeviceNameLabel = "user-assigned name";
        public const String ProtocolName = "Dnp3 (Base)";
        public const String ProtocolIdString = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Parsed during type initialization, so every ProtocolId read returns this one Guid
        /// without parsing again.
        /// </summary>
        private static readonly Guid _protocolGUID = new Guid(ProtocolIdString);


        public static Guid ProtocolId { get { return _protocolGUID; } }
    }
}
