// Stand-in for Cynorix.Dtm.ProcessImage.ProcessImageSection, the FDT 2 standard's process image entry of one I/O signal.
using System.Runtime.Serialization;
using Cynorix.Dtm.IO;

namespace Cynorix.Dtm.ProcessImage
{
    [DataContract]
    public class ProcessImageSection : ProcessImageItem
    {
        [DataMember]
        public IOSignalInfo IOSignalInfo { get; set; }
    }
}
