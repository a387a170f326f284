// Stand-in for Cynorix.Dtm.IO.ProcessDataItem, the FDT 2 base of the items of a DTM's process data (signals and groups) (only what the parts call).
using System.Runtime.Serialization;

namespace Cynorix.Dtm.IO
{
    [DataContract]
    public abstract class ProcessDataItem
    {
    }
}
