/*
 * Event message derived from DtmEventMessage that carries an IdentificationData value; the
 * constructor sets it once, the private setter keeps it fixed, and it is serialized as a
 * DataMember.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    using System.Runtime.Serialization;
    using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
    using Cynorix.Dtm;

    [DataContract]
    public class IdentificationDataUpdateEventMessage : DtmEventMessage
    {
        public IdentificationDataUpdateEventMessage(IdentificationData identificationData)
        {
            IdentificationData = identificationData;
        }

        [DataMember]
        public IdentificationData IdentificationData { get; private set; }
    }
}
