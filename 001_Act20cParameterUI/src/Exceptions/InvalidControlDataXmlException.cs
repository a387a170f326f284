/*
 * Defines the exception raised for rejected control-data XML. Beyond the standard constructors,
 * one constructor takes only the caught exception and supplies a fixed message. Together with the
 * [Serializable] attribute, the protected serialization constructor lets instances be serialized
 * and restored.
 */
using System;
using System.Runtime.Serialization;

namespace Act20cParameterUI.Exceptions
{
    [Serializable]
    public class InvalidControlDataXmlException : Exception
    {
        //
        // For guidelines regarding the creation of new exception types, see
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpgenref/html/cpconerrorraising.asp
        // and
        //    http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dncscol/html/csharp07192001.asp
        //

        public InvalidControlDataXmlException()
        {
        }

        public InvalidControlDataXmlException(string message) : base(message)
        {
        }

        public InvalidControlDataXmlException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Keeps the caught exception as InnerException under a fixed generic message, so the
        /// original parse error stays reachable.
        /// </summary>
        public InvalidControlDataXmlException(Exception ex)
            : base("The provided XML for control data is invalid.", ex)
        {
        }

        /// <summary>
        /// Rebuilds the exception from data written by Exception's serialization; only the
        /// serializer and subclasses can call it.
        /// </summary>
        protected InvalidControlDataXmlException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
