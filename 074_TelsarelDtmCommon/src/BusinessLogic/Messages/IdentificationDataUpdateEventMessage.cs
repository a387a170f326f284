using System.Runtime.Serialization;

using Cynorix.Dtm;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    /// <summary>
    /// Message sent to UI when there is new identification data available (<see cref="IdentificationData"/>).
    /// </summary>
    [DataContract]
    public class IdentificationDataUpdateEventMessage : DtmEventMessage
    {
        public IdentificationDataUpdateEventMessage(IdentificationData identificationData)
        {
            IdentificationData = identificationData;
        }

        /// <summary>
        /// Private setter: the constructor fixes it on the sending side, and the serializer fills
        /// it on the receiving side without running the constructor.
        /// </summary>
        [DataMember]
        public IdentificationData IdentificationData { get; private set; }
    }
}
