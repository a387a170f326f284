/*
 * Extends the base UI initialization response with IdentificationData, serialized as an extra data
 * member.
 */
using System.Runtime.Serialization;

using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Common.BusinessLogic.Messages
{
    [DataContract]
    public class ExtendedInitializeDtmUiResponse : SydaRio.DtmManager.DtmUiMessages.InitializeDtmUiResponse
    {
        [DataMember]
        public IdentificationData IdentificationData { get; set; }
    }
}
