using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.BusMapping
{
    /// <summary>
    /// Represents a mapping between CANopen data and the parameters.
    /// </summary>
    public abstract class CanOpenMapping
    {
        /// <summary>
        /// All members are settable and unchecked, unlike CanOpenParameterMappingBase, which
        /// rejects a null or empty ParameterId.
        /// </summary>
        public string ParameterId { get; set; }

        public ushort Index { get; set; }

        public byte SubIndex { get; set; }

        public uint Length { get; set; }

        public uint Mask { get; set; }

        public string Aka { get; set; }

        public byte EncodedData { get; set; }
    }
}
