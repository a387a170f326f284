namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// The response of a show host window request.
    /// </summary>
    [DataContract]
    public class ShowHostWindowResponse : TransporterResponse
    {
        /// <summary>
        /// Gets or sets the window handle.
        /// </summary>
        /// <value>The window handle.</value>
        [DataMember(IsRequired = false)]
        public Int64? WindowHandle { get; set; }
    }
}
