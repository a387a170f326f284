/*
 * A serializable exception whose constructors pass their arguments straight to Exception; the
 * two-argument form keeps the underlying cause as InnerException.
 */
using System;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.Parameter.Exceptions
{
    [Serializable()]
    public class CommitChangesFailedException : Exception
    {
        public CommitChangesFailedException() : base() 
        {
        }


        public CommitChangesFailedException(string message) : base(message) 
        {
        } 


        public CommitChangesFailedException(string message, Exception reason) : base(message, reason) 
        {
        }


        /// <summary>
        /// Required so the exception can be rebuilt during deserialization.
        /// </summary>
        protected CommitChangesFailedException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
