using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class AddDTMInstanceDataRecordException : DbAdapter2Exception
    {
        public AddDTMInstanceDataRecordException(string message)
            : base(message)
        {
        }

        public AddDTMInstanceDataRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
