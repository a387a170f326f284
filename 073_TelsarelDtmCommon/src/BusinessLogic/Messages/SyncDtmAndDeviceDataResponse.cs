namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using Cynorix.Dtm;
    using System.Runtime.Serialization;

    /// <summary>
    /// The sync dtm and device data response.
    /// </summary>
    [DataContract]
    public class SyncDtmAndDeviceDataResponse : DtmResponseMessage
    {
    }
}
