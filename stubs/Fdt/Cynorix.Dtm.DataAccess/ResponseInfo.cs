// Stand-in for the FDT 2 standard's Cynorix.Dtm.DataAccess.ResponseInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm.DataAccess
{
    [DataContract]
    public class ResponseInfo : FdtDatatype<ResponseInfo>
    {
    }
}
