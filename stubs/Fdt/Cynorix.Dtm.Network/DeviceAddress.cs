// Stand-in for Cynorix.Dtm.Network.DeviceAddress, the FDT 2 address of a device on a bus (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.Network
{
    [DataContract]
    public abstract class DeviceAddress
    {
        protected DeviceAddress()
        {
        }

        protected DeviceAddress(int id)
        {
            Id = id;
        }

        [DataMember]
        public int Id { get; set; }
        /// <summary>The position of the address in its network: the same number as its id.</summary>
        public int Index
        {
            get { return Id; }
            set { Id = value; }
        }

        /// <summary>The protocol-specific address as the protocol writes it.</summary>
        public abstract string Address { get; }

        public abstract DeviceAddress Clone();
    }
}
