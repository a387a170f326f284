/*
 * Defines the exception for layout XML that cannot be used. It has the standard exception
 * constructors plus one that wraps an inner exception under a fixed message.
 */
using System;
using System.Runtime.Serialization;

namespace ACT20MParameterInput.Exceptions
{
    public class InvalidLayoutXmlException : Exception
    {
        public InvalidLayoutXmlException()
            : base()
        {
        }

        public InvalidLayoutXmlException(String message)
            : base(message)
        {
        }

        public InvalidLayoutXmlException(String message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// The message is fixed, so callers pass only the underlying exception, which becomes
        /// InnerException.
        /// </summary>
        public InvalidLayoutXmlException(Exception ex)
            : base("The provided XML for layout is invalid.", ex)
        {
        }

        protected InvalidLayoutXmlException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
