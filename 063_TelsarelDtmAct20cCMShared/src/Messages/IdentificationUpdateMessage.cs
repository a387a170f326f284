/*
 * Event message carrying an IdentificationData value that is set once in the constructor; the
 * private setter keeps it fixed from outside the class.
 */
using Cynorix.Dtm;
using System.Runtime.Serialization;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class IdentificationUpdateMessage : DtmEventMessage
    {
        public IdentificationUpdateMessage(IdentificationData identificationData)
        {
            IdentificationData = identificationData;
        }

        [DataMember]
        public IdentificationData IdentificationData { get; private set; }
    }
}
