/*
 * A serializable exception type whose constructors pass an optional message and inner exception
 * unchanged to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    [Serializable]
    public class InvalidWriteOperationException : Exception
    {
        public InvalidWriteOperationException()
        {
        }

        public InvalidWriteOperationException(string message)
            : base(message)
        {
        }

        public InvalidWriteOperationException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Rebuilds the exception during deserialization, with the base class restoring message and
        /// inner exception from the serialized data.
        /// </summary>
        protected InvalidWriteOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
