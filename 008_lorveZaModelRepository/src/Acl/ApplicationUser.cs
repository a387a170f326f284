using System;

namespace lorveZa.Model.Acl
{
    /// <summary>
    /// A user of the repository. The key is a string, as UserVendorGTC.UserId refers to it.
    /// </summary>
    public class ApplicationUser
    {
        public String Id { get; set; }
    }
}
