using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class AddTopologyRecordException : DbAdapter2Exception
    {
        public AddTopologyRecordException(string message)
            : base(message)
        {
        }

        public AddTopologyRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
