/*
 * A serializable exception whose parameterless constructor takes its message from the
 * ExceptionTexts resource class, while the other constructors forward their message and inner
 * exception unchanged.
 */
using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Parameter.Exceptions
{
    [Serializable]
    public class PropertyNotSetException : Exception
    {
        public PropertyNotSetException()
            : base(ExceptionTexts.PropertyNotSetException)
        {
        }


        public PropertyNotSetException(string message)
            : base(message)
        {
        }


        public PropertyNotSetException(string message, Exception inner)
            : base(message, inner)
        {
        }


        /// <summary>
        /// Restores only the base Exception data when deserialized.
        /// </summary>
        protected PropertyNotSetException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
