using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Events.Exceptions
{
    /// <summary>
    /// Represents the exception that is thrown when a client tries to structurally change
    /// the ElementTree but a subscriber denies this with an exception.
    /// </summary>
    [Serializable]
    public class StructureChangeDeniedException : Exception
    {
        /// <summary>
        /// Provides the standard exception constructor set, including serialization support for
        /// crossing application domains.
        /// </summary>
        public StructureChangeDeniedException()
        {
            // Default constructor
        }

        public StructureChangeDeniedException(string message)
            : base(message)
        {
            // Message constructor
        }

        public StructureChangeDeniedException(string message, Exception reason)
            : base(message, reason)
        {
            // Message and inner exception constructor
        }

        /// <summary>
        /// Needed for [Serializable] so the exception can be deserialized. It adds no fields of its
        /// own.
        /// </summary>
        protected StructureChangeDeniedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Serialization constructor
        }
    }
}
