// Stand-in for the FDT 2 standard's Fdt.Frame.Storage.DataSubsetInfo data type.
using System.Runtime.Serialization;
using Fdt;

namespace Fdt.Frame.Storage
{
    [DataContract]
    public class DataSubsetInfo : FdtDatatype<DataSubsetInfo>
    {
    }
}
