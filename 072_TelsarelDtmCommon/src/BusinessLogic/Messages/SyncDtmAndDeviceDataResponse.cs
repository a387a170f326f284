/*
 * Response message derived from DtmResponseMessage that carries no data of its own.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;
    using Cynorix.Dtm;

    [DataContract]
    public class SyncDtmAndDeviceDataResponse : DtmResponseMessage
    {
        public SyncDtmAndDeviceDataResponse()
        {
        }
    }
}
