/*
 * Defines an exception type derived from LorveZaException whose constructors pass their arguments
 * straight to the base class.
 */
using lorveZa.Exceptions;
using System;

namespace lorveZa.Api.Exceptions
{
    [Serializable]
    public class InvokeMethodException : LorveZaException
    {
        public InvokeMethodException()
        {
        }
        public InvokeMethodException(string message)
            : base(message)
        {
        }
        public InvokeMethodException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>
        /// Lets the serializer rebuild the exception from stored data, which the Serializable
        /// attribute expects.
        /// </summary>
        protected InvokeMethodException(
          System.Runtime.Serialization.SerializationInfo info,
          System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
