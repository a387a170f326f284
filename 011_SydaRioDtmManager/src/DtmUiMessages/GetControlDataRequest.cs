/*
 * Serializable request, sent under an invoke id, for the UI data of controls on one page. It names
 * the page, the wanted parameter ids and a DataSource selector, all left at their defaults until
 * the sender sets them.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;
using SydaRio.DtmManager.ParameterExposure;
using SydaRio.DtmManager.Parameter.Model.ParameterGroups;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class GetControlDataRequest : RequestBase
    {
        public GetControlDataRequest(Guid invokeId)
            : base(invokeId)
        {
        }

        [DataMember]
        public Guid PageId { get; set; }

        [DataMember]
        public IList<string> ParameterIds { get; set; }

        [DataMember]
        public DataSource DataSource { get; set; }
    }
}
