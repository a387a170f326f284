/*
 * Holds the shared CANopen constants used when building gateway frames: byte markers, a table of
 * leading data-type bytes, the request kinds, the encoded data-type codes and the gateway
 * sub-index commands. CanOpenFrame tests a payload's first byte against SpecifiedDataType, casts
 * each request's EncodedData into EncodedData, and dispatches on CanOpenType.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack
{
    /// <summary>
    /// Defines const of the CANopen protocol.
    /// </summary>
    [SuppressMessage(
        "StyleCop.CSharp.DocumentationRules",
        "SA1602:EnumerationItemsMustBeDocumented",
        Justification = "Reviewed. Suppression is OK here.")]
    public static class CanOpenDefinitions
    {
        internal const byte FullFilter = 255;
        internal const byte Empty = 0;
        internal const byte ReservedField = 0;

        /// <summary>
        /// Used only as a membership test: CanOpenFrame.IsSpecifiedDataTypeUsed returns true when
        /// the first byte of a non-null payload equals any entry, so order and duplicates do not
        /// matter. A non-null but empty array makes the data[0] read throw.
        /// </summary>
        internal static readonly List<byte> SpecifiedDataType = new List<byte>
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
        /// Only SdoDownload and SdoUpload produce a frame; for the other values CanOpenFrame and
        /// ExtractResults throw ArgumentOutOfRangeException.
        /// </summary>
        public enum CanOpenType
        {
            SdoDownload,
            SdoUpload,
            Nmt,
            Pdo,
            Emcy
        }

        [SuppressMessage("Microsoft.Naming", "CA1714:FlagsEnumsShouldHavePluralNames", Justification = "Flags can not have plural names. CanOpen definition ref. to CIA301")]
        [SuppressMessage("Microsoft.Design", "CA1008:EnumsShouldHaveZeroValue", Justification = "The name of the zero value can not be change to none, CanOpen definition ref. to CIA301")]
        [System.Flags]
        internal enum EncodedData
        {
            /// <summary>
            /// The codes are bit combinations, not independent flags. For the integer types the low
            /// three bits step the size and bit 4 marks signed, so Boolean (0x30) has the same bits
            /// as Integer8 | Real32. Unsigned8 is 0, which CanOpenFrame treats as no encoded data,
            /// so it clears EncodedDataOption in the control byte.
            /// </summary>
            Boolean = (1 << 4) + (1 << 5),
            Unsigned8 = 0,
            Unsigned16 = (1 << 0),
            Unsigned24 = (1 << 1),
            Unsigned32 = (1 << 0) + (1 << 1),
            Unsigned40 = (1 << 2),
            Unsigned48 = (1 << 2) + (1 << 0),
            Unsigned56 = (1 << 2) + (1 << 1),
            Unsigned64 = (1 << 2) + (1 << 1) + (1 << 0),
            Integer8 = (1 << 4),
            Integer16 = (1 << 4) + (1 << 0),
            Integer24 = (1 << 4) + (1 << 1),
            Integer32 = (1 << 4) + (1 << 0) + (1 << 1),
            Integer40 = (1 << 4) + (1 << 2),
            Integer48 = (1 << 4) + (1 << 2) + (1 << 0),
            Integer56 = (1 << 4) + (1 << 2) + (1 << 1),
            Integer64 = (1 << 4) + (1 << 2) + (1 << 1) + (1 << 0),
            Real32 = (1 << 5),
            Real64 = (1 << 5) + (1 << 0),
            TimeOfDay = (1 << 6),
            VisibleString = (1 << 4) + (1 << 6),
            Domain = (1 << 5) + (1 << 6),
        }

        /// <summary>
        /// Maps gateway commands to sub-index bytes. The values are sparse, so a value cast from an
        /// arbitrary byte may match no named member.
        /// </summary>
        internal enum SubIndexSdoServer
        {
            None = 0,
            GatewayInitialization = 0x01,
            StartAllNodes = 0x04,
            PreOpAllNodes = 0x05,
            StoreConfiguration = 0x06,
            RestoreConfiguration = 0x08,
            StopAllNodes = 0x0B,
            StartOneNode = 0x0C,
            StopOneNode = 0x0D,
            PreoperationalOneNode = 0x0E,
            ResetNode = 0x0F,
            ResetCommunicationNode = 0x10,
            EnableNodeGuarding = 0x11,
            DisableNodeGuarding = 0x12,
            StartHeartbeatConsumer = 0x13,
            DisableHeartbeatConsumer = 0x14,
            Error1 = 0x15,
            Error2 = 0x16,
            SetSdoTimeout = 0x17,
            ResetAllNode = 0x18,
            ResetCommunicationAllNode = 0x19,
            SetBitrate = 0x1E,
            SetServerHeartbeat = 0x1F,
            SetServerNodeId = 0x20,
            SetDefaultNetwork = 0x21,
            ResetController = 0x3C,
            RunController = 0x3D,
            StopController = 0x3E
        }
    }
}
