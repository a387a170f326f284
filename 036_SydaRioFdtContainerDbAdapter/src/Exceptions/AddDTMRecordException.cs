using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class AddDTMRecordException : DbAdapter2Exception
    {
        public AddDTMRecordException(string message)
            : base(message)
        {
        }

        public AddDTMRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
