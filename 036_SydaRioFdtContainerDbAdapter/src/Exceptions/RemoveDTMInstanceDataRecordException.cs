using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class RemoveDTMInstanceDataRecordException : DbAdapter2Exception
    {
        public RemoveDTMInstanceDataRecordException(string message)
            : base(message)
        {
        }

        public RemoveDTMInstanceDataRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
