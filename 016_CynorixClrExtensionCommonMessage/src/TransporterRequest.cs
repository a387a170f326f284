namespace Cynorix.ClrExtension.Common.Messages
{
    #region Type Imports

    using System;
    using System.Runtime.Serialization;

    #endregion

    /// <summary>
    /// The transport request.
    /// </summary>
    [DataContract]
    public abstract class TransporterRequest : TransporterMessage
    {
    }
}
