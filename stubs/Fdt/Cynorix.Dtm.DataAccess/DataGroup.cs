// Stand-in for Cynorix.Dtm.DataAccess.DataGroup, a class of the FDT 2 standard (only what the parts call).
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    public class DataGroup : DataItem
    {
        public DataGroup(string id, string name, FdtList<DataItem> dataItems)
            : base(id, name)
        {
            DataItems = dataItems;
        }

        public FdtList<DataItem> DataItems { get; private set; }
    }
}
