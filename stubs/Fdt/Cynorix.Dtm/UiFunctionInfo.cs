// Stand-in for the FDT 2 standard's UiFunctionInfo: the class that implements a DTM user interface function.
using System.Runtime.Serialization;
using Fdt;

namespace Cynorix.Dtm
{
    [DataContract]
    [KnownType(typeof(UiControlFunctionInfo))]
    [KnownType(typeof(UiAppFunctionInfo))]
    [KnownType(typeof(UiCommandFunctionInfo))]
    public abstract class UiFunctionInfo : FdtDatatype<UiFunctionInfo>
    {
        [DataMember(IsRequired = true)]
        public string ClassName { get; set; }
    }
}
