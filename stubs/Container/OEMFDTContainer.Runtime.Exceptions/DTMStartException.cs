// Stands in for the container's DTMStartException: a DTM could not be started.
using System;

namespace OEMFDTContainer.Runtime.Exceptions
{
    public class DTMStartException : Exception
    {
        public DTMStartException(string message) : base(message)
        {
        }
    }
}
