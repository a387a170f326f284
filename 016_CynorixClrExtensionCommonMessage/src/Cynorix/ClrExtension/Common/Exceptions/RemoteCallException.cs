namespace Cynorix.ClrExtension.Common.Exceptions
{
    #region Type Imports

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Specialized exception for all remote call related issues
    /// </summary>
    [Serializable]
    public class RemoteCallException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteCallException"/> class.
        /// </summary>
        public RemoteCallException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteCallException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public RemoteCallException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteCallException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public RemoteCallException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteCallException"/> class.
        /// </summary>
        /// <param name="info">The serialization information.</param>
        /// <param name="context">The serialization context.</param>
        protected RemoteCallException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }
    }
}
