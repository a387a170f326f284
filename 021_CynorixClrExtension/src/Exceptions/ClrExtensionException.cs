using System;
using System.Runtime.Serialization;

namespace Cynorix.ClrExtension.Exceptions
{
    /// <summary>
    /// Is able to represent exceptions which may occur when using CLR extensions
    /// </summary>
    [Serializable]
    public class ClrExtensionException:FdtException
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ClrExtensionException"/> class.
        /// </summary>
        public ClrExtensionException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClrExtensionException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public ClrExtensionException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClrExtensionException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ClrExtensionException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClrExtensionException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ClrExtensionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
        #endregion
    }
}
