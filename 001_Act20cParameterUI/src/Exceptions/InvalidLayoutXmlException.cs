/*
 * Defines the exception raised when layout XML is rejected. It follows the usual exception
 * pattern, plus a one-argument constructor that wraps a caught exception under a fixed message.
 * The protected constructor and the [Serializable] attribute let it be serialized and restored.
 */
using System;
using System.Runtime.Serialization;

namespace Act20cParameterUI.Exceptions
{
    [Serializable]
    public class InvalidLayoutXmlException : Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconerrorraising.asp
        // and
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dncscol/html/csharp07192001.asp
        //

        public InvalidLayoutXmlException()
        {
        }

        public InvalidLayoutXmlException(string message) : base(message)
        {
        }

        public InvalidLayoutXmlException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// The wrapped exception becomes InnerException, so callers still see the underlying parser
        /// or schema error.
        /// </summary>
        public InvalidLayoutXmlException(Exception ex)
            : base("The provided XML for layout is invalid.", ex)
        {
        }

        /// <summary>
        /// Used only during deserialization, to restore the message and inner exception written by
        /// the base class.
        /// </summary>
        protected InvalidLayoutXmlException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
