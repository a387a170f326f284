/*
 * Response that carries the SyncState supplied at construction; the value is not publicly settable
 * afterwards.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class GetSyncStateResponse : DtmResponseMessage
    {
        public GetSyncStateResponse(SyncState syncState)
        {
            SyncState = syncState;
        }

        [DataMember]
        public SyncState SyncState { get; private set; }
    }
}
