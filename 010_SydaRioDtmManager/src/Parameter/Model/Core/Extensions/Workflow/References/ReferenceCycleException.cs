using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.References
{
    /// <summary>
    /// Can be thrown by <see cref="DereferenceRule{TIdType}"/> in case of reference cycles.
    /// </summary>
    [Serializable]
    public class ReferenceCycleException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceCycleException"/> class.
        /// </summary>
        public ReferenceCycleException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceCycleException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ReferenceCycleException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceCycleException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="reason">The reason this exception occured.</param>
        public ReferenceCycleException(string message, Exception reason)
            : base(message, reason)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceCycleException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ReferenceCycleException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
