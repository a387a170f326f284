// Stand-in for Cynorix.Dtm.DataAccess.DataInfo, a class of the FDT 2 standard (only what the parts call).
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    public class DataInfo
    {
        public FdtList<DataItem> DeviceDataItems { get; set; }
    }
}
