/*
 * Response to the synchronization request; it adds no members.
 */
using System.Runtime.Serialization;

using Cynorix.Dtm;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class SyncDtmAndDeviceDataResponse : DtmResponseMessage
    {
    }
}
