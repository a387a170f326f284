using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class RemoveLockedRecordException : DbAdapter2Exception
    {
        public RemoveLockedRecordException(string message)
            : base(message)
        {
        }

        public RemoveLockedRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
