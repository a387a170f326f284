using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;

using Cynorix.Dtm;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    /// <summary>
    /// Event for the UI representing control data updates.
    /// </summary>
    [DataContract]
    public class GetControlDataUpdateEventMessage : DtmEventMessage
    {
        [DataMember]
        public Dictionary<string, ParameterUiInfo> ParameterInfos { get; set; }

        /// <summary>
        /// Clones the message. Needed because the same message might be sent multiple times (one for each instance DTMs).
        /// </summary>
        public override DtmEventMessage Clone()
        {
            // The round trip through the serializer gives a deep copy, so each receiver gets its
            // own ParameterInfos dictionary. Members without DataMember are not copied.
            DataContractSerializer xmlSerializer = new DataContractSerializer(GetType());
            using (MemoryStream stream = new MemoryStream())
            {
                xmlSerializer.WriteObject(stream, this);
                // WriteObject leaves the position at the end; without rewinding, ReadObject would
                // find no data to read.
                stream.Seek(0, SeekOrigin.Begin);
                return (GetControlDataUpdateEventMessage)xmlSerializer.ReadObject(stream);
            }
        }
    }
}
