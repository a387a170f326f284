namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using SydaRio.DtmManager.DtmUiMessages;
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    /// <summary>
    /// The get sync state request message.
    /// </summary>
    [DataContract]
    public class GetSyncStateRequest : RequestBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetSyncStateRequest"/> class.
        /// </summary>
        /// <param name="invokeId">The invoke id.</param>
        public GetSyncStateRequest(System.Guid invokeId)
            : base(invokeId)
        {
        }
    }

    /// <summary>
    /// The get sync state response message.
    /// </summary>
    [DataContract]
    public class GetSyncStateResponse : DtmResponseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetSyncStateResponse"/> class.
        /// </summary>
        /// <param name="syncState">State of the synchronize.</param>
        public GetSyncStateResponse(SyncState syncState)
        {
            // Response carrying the current sync state. The state is fixed after construction,
            // apart from deserialisation through DataMember.
            this.SyncState = syncState;
        }

        /// <summary>
        /// Gets the state of the synchronize.
        /// </summary>
        /// <value>
        /// The state of the synchronize.
        /// </value>
        [DataMember]
        public SyncState SyncState { get; private set; }
    }
}
