// Stand-in for Cynorix.Dtm.DataAccess.DataInfo, a class of the FDT 2 standard (only what the parts call).
using Fdt;
using System.Runtime.Serialization;

namespace Cynorix.Dtm.DataAccess
{
    [DataContract]
    public class DataInfo : FdtDatatype<DataInfo>
    {
        [DataMember]
        public FdtList<DataItem> DeviceDataItems { get; set; }
    }
}
