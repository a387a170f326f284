using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;


using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    // ---------------------------------------------------------------------------------------------

    [DataContract]
    public class OfflineDataUpdateMessage : DtmEventMessage
    {
    }

    // ---------------------------------------------------------------------------------------------

    [DataContract]
    public class DeviceDataUpdateMessage : DtmEventMessage
    {
    }
}
