using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class RemoveDTMRecordException : DbAdapter2Exception
    {
        public RemoveDTMRecordException(string message)
            : base(message)
        {
        }

        public RemoveDTMRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
