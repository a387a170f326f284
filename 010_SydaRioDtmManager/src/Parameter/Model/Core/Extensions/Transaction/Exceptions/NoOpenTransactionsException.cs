using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Transaction;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Transaction.Exceptions
{
    /// <summary>
    /// Thrown when attempting to commit or rollback a transaction when no open transactions exist.
    /// </summary>
    [Serializable]
    public class NoOpenTransactionsException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NoOpenTransactionsException"/> class.
        /// </summary>
        public NoOpenTransactionsException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoOpenTransactionsException"/> class.
        /// </summary>
        /// <param name="message">A string describing the exception.</param>
        public NoOpenTransactionsException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoOpenTransactionsException"/> class.
        /// </summary>
        /// <param name="message">A string describing the exception.</param>
        /// <param name="reason">The reason.</param>
        public NoOpenTransactionsException(string message, Exception reason)
            : base(message, reason)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NoOpenTransactionsException"/> class.
        /// Reconstructs an exception from serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected NoOpenTransactionsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
