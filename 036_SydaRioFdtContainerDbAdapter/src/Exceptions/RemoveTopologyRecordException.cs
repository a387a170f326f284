using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class RemoveTopologyRecordException : DbAdapter2Exception
    {
        public RemoveTopologyRecordException(string message)
            : base(message)
        {
        }

        public RemoveTopologyRecordException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
