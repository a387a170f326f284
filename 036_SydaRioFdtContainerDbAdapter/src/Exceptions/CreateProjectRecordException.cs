using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class CreateProjectRecordException : DbAdapter2Exception
    {
        public CreateProjectRecordException(string message)
            : base(message)
        {
        }

        public CreateProjectRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
