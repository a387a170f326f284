// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>The data items a DTM offers for reading and writing.</summary>
    [DataContract]
    public class DataInfo
    {
        [DataMember]
        public FdtList<DataItem> DeviceDataItems { get; set; }
    }
}
