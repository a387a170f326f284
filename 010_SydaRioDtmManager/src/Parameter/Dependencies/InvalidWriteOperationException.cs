/*
 * An exception type with the usual four constructors, each forwarding its arguments to the
 * matching Exception base constructor without adding any state.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Dependencies
{
    [Serializable()]
    public class InvalidWriteOperationException : Exception 
    {
        public InvalidWriteOperationException()
            : base()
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
        /// This deserialization constructor restores only the base Exception data, because the
        /// class adds no fields of its own.
        /// </summary>
        protected InvalidWriteOperationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            
        }
    }
}
