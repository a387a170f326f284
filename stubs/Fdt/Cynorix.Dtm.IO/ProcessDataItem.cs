// Stand-in for Cynorix.Dtm.IO.ProcessDataItem, the FDT 2 standard's base of a process data entry.
using System.Runtime.Serialization;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public abstract class ProcessDataItem
    {
    }
}
