/*
 * Serializable UI request that carries nothing beyond the invoke id passed to RequestBase.
 */
using System;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Act20cCM.Shared.Messages
{
    [DataContract]
    public class CmDiagnosisInitRequest :
        SydaRio.DtmManager.DtmUiMessages.RequestBase
    {
        public CmDiagnosisInitRequest(Guid invokeId)
            : base(invokeId)
        {
        }
    }
}
