// Stand-in for the FDT 2 standard's Fdt.UserInfo data type: the user working with a DTM.
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class UserInfo : FdtDatatype<UserInfo>
    {
        [DataMember]
        public string UserName { get; set; }
        public enum UserLevel
        {
            NA,
            Observer,
            Guest,
            Low,
            Operator,
            Maintenance,
            MaintenanceLevel,
            AdvancedUser,
            Engineer,
            ParameterizationAndConfiguration,
            Expert,
            Write,
            Full,
            SysDesigner,
            Administrator,
        }

        [DataMember]
        public UserLevel Level { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
