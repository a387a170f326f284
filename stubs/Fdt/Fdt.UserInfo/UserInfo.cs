// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.UserInfo
{
    /// <summary>The user logged in to the frame: name and access level.</summary>
    public class UserInfo
    {
        public UserInfo(string name, UserLevel level)
        {
            Name = name;
            Level = level;
        }

        public string Name { get; }

        public UserLevel Level { get; }
    }
}
