using System;
using OEMFDTContainer.Runtime.Callbacks.Exceptions;

namespace SydaRio.FdtContainer.DbAdapter.Exceptions
{
    /// <summary>
    /// Reported to the container as a DB adapter error.
    /// </summary>
    [Serializable]
    public class SqlCeNotInstalledException : DbAdapter2Exception
    {
        public SqlCeNotInstalledException(string message)
            : base(message)
        {
        }

        public SqlCeNotInstalledException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
