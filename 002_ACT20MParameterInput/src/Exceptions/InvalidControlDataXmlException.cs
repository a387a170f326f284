/*
 * Defines an exception for invalid control-data XML, offering the usual message and
 * inner-exception constructors plus a shortcut that wraps a caught cause under a fixed message.
 */
using System;
using System.Runtime.Serialization;

namespace ACT20MParameterInput.Exceptions
{
    /// <summary>
    /// InvalidControlDataXmlException
    /// Exception class for throw and catch exceptions related to invalid ControlDataXml
    /// </summary>
    public class InvalidControlDataXmlException : Exception
    {
        public InvalidControlDataXmlException()
        {
        }
        public InvalidControlDataXmlException(string message)
            : base(message)
        {
        }
        public InvalidControlDataXmlException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Callers pass only the caught exception, and the message is always the fixed text.
        /// </summary>
        public InvalidControlDataXmlException(Exception ex)
            : base("The provided XML for control data is invalid.", ex)
        {
        }

        /// <summary>
        /// Restores state through the base class during runtime serialization.
        /// </summary>
        protected InvalidControlDataXmlException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
