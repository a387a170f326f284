namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// Transporter message base class.
    /// </summary>
    [DataContract]
    public abstract class TransporterMessage
    {
        /// <summary>
        /// Gets or sets a unique identifier of the message.
        /// </summary>
        /// <value>The id of the message.</value>
        [DataMember]
        public Int64 MessageId { get; set; }
    }
}
