using System;
using System.Runtime.Serialization;

namespace lorveZa.Exceptions
{
    /// <summary>
    /// Base of the error types mapped by LorveZaExceptionHelper; only direct subclasses of this
    /// type are scanned for error codes.
    /// </summary>
    public class LorveZaException : ApplicationException
    {
        public LorveZaException()
        {
            
        }

        public LorveZaException(string message) : base(message)
        {
            
        }

        public LorveZaException(string message, Exception innerException) : base(message, innerException)
        {
            
        }

        protected LorveZaException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
