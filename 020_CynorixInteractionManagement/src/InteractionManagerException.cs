using System;
using System.Runtime.Serialization;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    /// Represents errors, that are thrown by the InteractionManager and related classes.
    /// </summary>
    [Serializable]
    public class InteractionManagerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class.
        /// </summary>
        public InteractionManagerException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error. 
        /// </param>
        public InteractionManagerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class.
        /// </summary>
        /// <param name="message">
        /// The message that describes the error. 
        /// </param>
        /// <param name="inner">
        /// The exception that is the cause of the current exception. If the innerException parameter is not a null
        /// reference, the current exception is raised in a catch block that handles the inner exception. 
        /// </param>
        public InteractionManagerException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InteractionManagerException"/> class with serialized data.
        /// </summary>
        /// <param name="info">
        /// The object that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The contextual information about the source or destination.
        /// </param>
        protected InteractionManagerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
