// Stand-in for Cynorix.Dtm.ProcessImage.BusMasterInfo, the FDT 2 standard's description of a bus master of a DTM.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.ProcessImage
{
    [DataContract]
    public class BusMasterInfo : FdtDatatype<BusMasterInfo>
    {
        [DataMember]
        public string Id { get; set; }
    }
}
