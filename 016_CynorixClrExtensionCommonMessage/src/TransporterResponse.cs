namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// The transporter response.
    /// </summary>
    [DataContract]
    public abstract class TransporterResponse : TransporterMessage
    {
    }
}
