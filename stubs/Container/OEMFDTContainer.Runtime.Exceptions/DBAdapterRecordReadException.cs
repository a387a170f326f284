// Stand-in for the container's exception for a DB adapter record that could not be read.
using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace OEMFDTContainer.Runtime.Exceptions
{
    [Serializable]
    public class DBAdapterRecordReadException : DbAdapter2Exception
    {
        public DBAdapterRecordReadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
