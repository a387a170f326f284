namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;

    using Cynorix.Dtm;

    /// <summary>
    /// The sync state changed message.
    /// </summary>
    [DataContract]
    public class SyncStateChangedMessage : DtmEventMessage
    {
    }
}
