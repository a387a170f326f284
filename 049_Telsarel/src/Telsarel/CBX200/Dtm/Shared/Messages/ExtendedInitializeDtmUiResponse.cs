/*
 * Extends the UI initialization response with identification data, marked as a data member so it
 * travels with the serialized response.
 */
using System.Runtime.Serialization;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Custom;
using SydaRio.DtmManager.DtmUiMessages;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    [DataContract]
    public class ExtendedInitializeDtmUiResponse : InitializeDtmUiResponse
    {
        [DataMember]
        public IdentificationData IdentificationData { get; set; }
    }
}
