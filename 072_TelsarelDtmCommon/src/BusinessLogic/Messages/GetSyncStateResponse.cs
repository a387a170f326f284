/*
 * Response message derived from DtmResponseMessage that returns a SyncState, set once in the
 * constructor and serialized as a DataMember.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    [DataContract]
    public class GetSyncStateResponse : DtmResponseMessage
    {
        public GetSyncStateResponse(SyncState syncState)
        {
            this.SyncState = syncState;
        }

        [DataMember]
        public SyncState SyncState { get; private set; }
    }
}
