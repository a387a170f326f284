using System;
using System.Runtime.Serialization;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.RuleProcessor.Operations;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Workflow.Exceptions
{
    /// <summary>
    /// A circular dependency was detected, e.g. A rule topsorted comes again.
    /// </summary>
    [Serializable]
    public class CircularDependencyException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CircularDependencyException"/> class.
        /// </summary>
        public CircularDependencyException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CircularDependencyException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public CircularDependencyException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CircularDependencyException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="reason">The reason this exception occured.</param>
        public CircularDependencyException(string message, Exception reason)
            : base(message, reason)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CircularDependencyException"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected CircularDependencyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
