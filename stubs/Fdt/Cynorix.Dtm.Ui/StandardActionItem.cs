// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.StandardActionItem data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Ui
{
    [DataContract]
    public class StandardActionItem : FdtDatatype<StandardActionItem>
    {
    }
}
