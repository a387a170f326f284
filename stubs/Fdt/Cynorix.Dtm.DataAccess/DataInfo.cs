// Stand-in for the FDT 2 standard's Cynorix.Dtm.DataAccess.DataInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    [DataContract]
    public class DataInfo : FdtDatatype<DataInfo>
    {
    }
}
