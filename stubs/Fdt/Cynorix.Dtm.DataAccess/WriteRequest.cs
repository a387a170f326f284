// Stand-in for the FDT 2 standard's Cynorix.Dtm.DataAccess.WriteRequest data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    [DataContract]
    public class WriteRequest : FdtDatatype<WriteRequest>
    {
    }
}
