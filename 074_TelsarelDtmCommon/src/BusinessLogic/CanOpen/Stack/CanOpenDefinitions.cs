/*
 * Holds the constants and enumerations that the CANopen stack builds frames from: byte values for
 * header fields, the list of leading bytes checked by CanOpenFrame.IsSpecifiedDataTypeUsed, the
 * request types CanOpenFrame can encode, command subindices, and the encoded-data codes written
 * into the SDO header. These values go onto the wire unchanged, so changing one changes the bytes
 * sent to the device.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Contains the definition of the under mentioned subindex
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.DocumentationRules",
        "SA1602:EnumerationItemsMustBeDocumented",
        Justification = "Reviewed. Suppression is OK here.")]
    public static class CanOpenDefinitions
    {
        internal const byte FullFilter = 0xFF;
        /// <summary>
        /// Starting value for the header counter byte and the network id in
        /// ProtocolOptionFields.Initialize.
        /// </summary>
        internal const byte Empty = 0x00;
        /// <summary>
        /// ProtocolOptionFields.GetHeader writes this as the second header byte of every frame,
        /// right after the control byte.
        /// </summary>
        internal const byte ReservedField = 0x00;

        /// <summary>
        /// CanOpenFrame.IsSpecifiedDataTypeUsed compares only the first byte of a buffer against
        /// this list, so the order of the entries does not matter.
        /// </summary>
        internal static readonly List<byte> SpecifiedDataType =
                new List<byte>
                    {
                        0x02,
                        0x03,
                        0x06,
                        0x07,
                        0xA2,
                        0xA3,
                        0xA6,
                        0xA7,
                        0x22,
                        0x23,
                        0x26,
                        0x27
                    };

        /// <summary>
        /// CanOpenFrame encodes SdoDownload and SdoUpload only; passing Nmt, Pdo or Emcy to its
        /// builders throws.
        /// </summary>
        public enum CanOpenType
        {
            SdoDownload,
            SdoUpload,
            Nmt,
            Pdo,
            Emcy
        }

        /// <summary>
        /// The numbers are explicit and not contiguous, so each member must keep its value as
        /// written rather than be renumbered.
        /// </summary>
        internal enum SubIndexSdoServer
        {
            None = 0,
            GatewayInitialization = 1,
            StartAllNodes = 4,
            PreOpAllNodes = 5,
            StoreConfiguration = 6,
            RestoreConfiguration = 8,
            StopAllNodes = 11,
            StartOneNode = 12,
            StopOneNode = 13,
            PreoperationalOneNode = 14,
            ResetNode = 15,
            ResetCommunicationNode = 16,
            EnableNodeGuarding = 17,
            DisableNodeGuarding = 18,
            StartHeartbeatConsumer = 19,
            DisableHeartbeatConsumer = 20,
            Error1 = 21,
            Error2 = 22,
            SetSdoTimeout = 23,
            ResetAllNode = 24,
            ResetCommunicationAllNode = 25,
            SetBitrate = 30,
            SetServerHeartbeat = 31,
            SetServerNodeId = 32,
            SetDefaultNetwork = 33,
            ResetController = 60,
            RunController = 61,
            StopController = 62
        }

        /// <summary>
        /// The following definitions are part of CAN in Automation 
        /// (International users group, e.V.) 
        /// CANopen reference "CiA301"
        /// </summary>
        [Flags]
        [SuppressMessage(
            "Microsoft.Design", 
            "CA1008:EnumsShouldHaveZeroValue", 
            Justification =
                "The name of the zero value can not be change to none, CanOpen definition ref. to CIA301")]
        [SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "Flags can not have plural names. CanOpen definition ref. to CIA301")]
        internal enum EncodedData
        {
            Boolean = 0x30,
            /// <summary>
            /// Unsigned8 is the zero value, so ProtocolOptionFields also uses it as the encoded
            /// data until a request sets another one.
            /// </summary>
            Unsigned8 = 0x00,
            Unsigned16 = 0x01,
            Unsigned24 = 0x02,
            Unsigned32 = 0x03,
            Unsigned40 = 0x04,
            Unsigned48 = 0x05,
            Unsigned56 = 0x06,
            Unsigned64 = 0x07,

            Integer8 = 0x10,
            Integer16 = 0x11,
            Integer24 = 0x12,
            Integer32 = 0x13,
            Integer40 = 0x14,
            Integer48 = 0x15,
            Integer56 = 0x16,
            Integer64 = 0x17,

            Real32 = 0x20,
            Real64 = 0x21,
            TimeOfDay = 0x40,
            VisibleString = 0x50,
            Domain = 0x60
        }
    }
}
