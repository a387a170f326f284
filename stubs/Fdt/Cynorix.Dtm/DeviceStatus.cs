// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;

namespace Cynorix.Dtm
{

    /// <summary>The status a device reports.</summary>
    [DataContract]
    public class DeviceStatus
    {
        public DeviceStatus(StatusFlag flags)
        {
            Flags = flags;
        }

        [DataMember]
        public StatusFlag Flags { get; set; }
    }
}
