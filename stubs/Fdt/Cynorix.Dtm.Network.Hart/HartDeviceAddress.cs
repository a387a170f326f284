// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network.Hart
{

    /// <summary>A HART device address: the short (polling) address 0..63.</summary>
    [DataContract]
    public class HartDeviceAddress : ProtocolDeviceAddress
    {
        /// <summary>Whether the device is addressed by its short (polling) or long (unique) address.</summary>
        public enum AddressingModeSelection
        {
            ShortAddress,
            LongAddress
        }

        public HartDeviceAddress()
        {
        }

        public HartDeviceAddress(int shortAddress, string tag, string longTag, AddressingModeSelection addressingMode, HartLongAddress longAddress)
        {
            ShortAddress = shortAddress;
            Tag = tag;
            LongTag = longTag;
            AddressingMode = addressingMode;
            LongAddress = longAddress;
        }

        [DataMember]
        public string Tag { get; set; }

        [DataMember]
        public string LongTag { get; set; }

        [DataMember]
        public AddressingModeSelection AddressingMode { get; set; }

        [DataMember]
        public HartLongAddress LongAddress { get; set; }

        [DataMember]
        public int ShortAddress { get; set; }

        protected override string TransformDeviceAddress() => ShortAddress.ToString();
    }
}
