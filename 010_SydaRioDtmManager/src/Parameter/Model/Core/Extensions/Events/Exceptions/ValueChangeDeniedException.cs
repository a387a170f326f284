using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.Exceptions
{
    /// <summary>
    /// Represents the exception that is thrown when a client tries to change the value
    /// of a parameter but a subscriber denies this with an exception.
    /// </summary>
    [Serializable]
    public class ValueChangeDeniedException : Exception
    {
        public ValueChangeDeniedException()
        {
        }

        public ValueChangeDeniedException(string message)
            : base(message)
        {
        }

        public ValueChangeDeniedException(string message, Exception reason)
            : base(message, reason)
        {
        }

        /// <summary>
        /// This is the deserialization constructor. The base class restores the message and the
        /// inner exception.
        /// </summary>
        protected ValueChangeDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
