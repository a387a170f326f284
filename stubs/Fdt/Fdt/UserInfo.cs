// Stand-in for Fdt.UserInfo, the FDT 2 standard's information on the logged-in user; its nested UserLevel lists the access levels (those the parts name) (only what the parts call).
using System.Runtime.Serialization;

namespace Fdt
{
    [DataContract]
    public class UserInfo : FdtDatatype<UserInfo>
    {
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

        public UserInfo()
        {
        }

        public UserInfo(string name, UserLevel level)
        {
            Name = name;
            Level = level;
        }

        [DataMember]
        public UserLevel Level { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string UserName { get; set; }
    }
}
