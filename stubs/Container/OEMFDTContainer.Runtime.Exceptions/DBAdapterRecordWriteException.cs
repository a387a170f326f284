// Stand-in for the container's exception for a DB adapter record that could not be written.
using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace OEMFDTContainer.Runtime.Exceptions
{
    [Serializable]
    public class DBAdapterRecordWriteException : DbAdapter2Exception
    {
        public DBAdapterRecordWriteException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
