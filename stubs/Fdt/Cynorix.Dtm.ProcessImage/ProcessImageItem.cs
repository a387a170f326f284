// Stand-in for Cynorix.Dtm.ProcessImage.ProcessImageItem, the FDT 2 standard's base of a process image entry.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.ProcessImage
{
    [DataContract]
    public abstract class ProcessImageItem
    {
    }
}
