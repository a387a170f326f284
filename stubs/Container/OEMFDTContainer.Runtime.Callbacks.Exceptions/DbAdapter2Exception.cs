// Stand-in for the container's DB adapter exception: the error a DB adapter reports to the container.
using System;

namespace OEMFDTContainer.Runtime.Callbacks.Exceptions
{
    [Serializable]
    public class DbAdapter2Exception : Exception
    {
        public DbAdapter2Exception(string message)
            : base(message)
        {
        }

        public DbAdapter2Exception(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
