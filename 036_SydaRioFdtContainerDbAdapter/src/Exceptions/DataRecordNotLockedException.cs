using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class DataRecordNotLockedException : DbAdapter2Exception
    {
        public DataRecordNotLockedException(string message)
            : base(message)
        {
        }

        public DataRecordNotLockedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
