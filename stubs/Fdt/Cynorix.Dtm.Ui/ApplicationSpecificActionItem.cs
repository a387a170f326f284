// Stand-in for the FDT 2 standard's Cynorix.Dtm.Ui.ApplicationSpecificActionItem data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.Ui
{
    [DataContract]
    public class ApplicationSpecificActionItem : FdtDatatype<ApplicationSpecificActionItem>
    {
    }
}
