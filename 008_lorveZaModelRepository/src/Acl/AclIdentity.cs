using System;

namespace lorveZa.Model.Acl
{
    /// <summary>
    /// The access-control identity every repository item carries; a folder gets a fresh, empty one
    /// when it is created.
    /// </summary>
    public class AclIdentity
    {
        public Guid Id { get; set; }
    }
}
