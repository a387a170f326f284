/*
 * A serializable exception that adds no state: every constructor forwards to Exception, and the
 * protected one restores the base fields on deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Exceptions
{
    [Serializable()]
    public class NotAllParametersValidException : Exception
    {
        public NotAllParametersValidException() : base() 
        {
        }


        public NotAllParametersValidException(string message) : base(message) 
        {
        }


        /// <summary>
        /// The reason becomes InnerException.
        /// </summary>
        public NotAllParametersValidException(string message, Exception reason)
            : base(message, reason)
        {
        }


        protected NotAllParametersValidException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
