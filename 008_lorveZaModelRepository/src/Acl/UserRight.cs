using System;

namespace lorveZa.Model.Acl
{
    /// <summary>
    /// What the requesting user may do with a repository item; filled in for each request.
    /// </summary>
    [Flags]
    public enum UserRight
    {
        None = 0,
        Read = 1,
        Write = 2
    }
}
