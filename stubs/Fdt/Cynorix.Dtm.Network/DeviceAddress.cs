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
    }
}
