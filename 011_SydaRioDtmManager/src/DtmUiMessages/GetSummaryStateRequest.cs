/*
 * Serializable request, sent under an invoke id, that names a page and a list of parameter ids.
 * GetSummaryStateResponse answers it with one ParameterState. ParameterIds stays null unless the
 * sender sets it.
 */
using System;
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUiMessages;
using System.Runtime.Serialization;

namespace SydaRio.DtmManager.DtmUiMessages
{
    [DataContract]
    public class GetSummaryStateRequest : RequestBase
    {
		// ------------------------------------------------------------------------------------

        public GetSummaryStateRequest(Guid invokeId)
            : base(invokeId)
        {
        }

		// ------------------------------------------------------------------------------------

        [DataMember]
        public Guid PageId { get; set; }

		// ------------------------------------------------------------------------------------

		[DataMember]
		public IList<string> ParameterIds { get; set; }
    }
}
