// Stand-in for the container's user information: the user who opens or locks a project or record.
namespace OEMFDTContainer.Runtime
{
    public class UserInformation
    {
        public string UserName { get; set; }
    }
}
