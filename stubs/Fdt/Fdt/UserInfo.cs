// Stand-in for the FDT 2 standard's Fdt.UserInfo data type: the user working with a DTM.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class UserInfo : FdtDatatype<UserInfo>
    {
        [DataMember]
        public string UserName { get; set; }
    }
}
