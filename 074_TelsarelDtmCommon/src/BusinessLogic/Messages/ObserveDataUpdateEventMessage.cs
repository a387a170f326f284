using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    /// <summary>
    /// Event for the UI representing observe data updates.
    /// </summary>
    [DataContract]
    public class ObserveDataUpdateEventMessage : DtmEventMessage
    {
        [DataMember]
        public Dictionary<string, ParameterUiInfo> ParameterInfos { get; set; }

        /// <summary>
        /// Clones the message. Needed because the same message might be sent multiple times (one for each instance DTMs).
        /// </summary>
        public override DtmEventMessage Clone()
        {
            DataContractSerializer xmlSerializer = new DataContractSerializer(GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                xmlSerializer.WriteObject(stream, this);
                stream.Seek(0, SeekOrigin.Begin);
                return (ObserveDataUpdateEventMessage)xmlSerializer.ReadObject(stream);
            }
        }
    }
}
