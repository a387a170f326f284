// Stand-in for Cynorix.Dtm.ProcessImage.ProcessImageInfo, the FDT 2 standard's process image of a bus master.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.ProcessImage
{
    [DataContract]
    public class ProcessImageInfo
    {
        [DataMember]
        public FdtList<ProcessImageItem> ProcessImageItems { get; set; }
    }
}
