/*
 * Request message that sets the control with Id on page PageId to the parameter description in
 * Value, carrying the invoke id through RequestBase.
 */
using System;
using System.Runtime.Serialization;
using Cynorix.Dtm;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class SetControlDataRequest
        : RequestBase
    {
        public SetControlDataRequest(Guid invokeId)
            : base(invokeId)
        {
        }

        [DataMember]
        public Guid PageId
        {
            get;
            set;
        }

        [DataMember]
        public string Id
        {
            get;
            set;
        }

        [DataMember]
        public ParameterUiInfo Value
        {
            get;
            set;
        }
    }
}
