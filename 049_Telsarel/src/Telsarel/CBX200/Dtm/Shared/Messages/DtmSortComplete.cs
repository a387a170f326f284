/*
 * Message pair for ordering children: the request carries a sorted list of child DTM entries,
 * typed with the base protocol device address and starting empty, and the response adds nothing
 * beyond its base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Custom;
using SydaRio.DtmManager.DtmUiMessages;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    [DataContract]
    public class DtmSortOrderRequest : RequestBase
    {
        [DataMember]
        public List<CustomChildDtmInfo<ProtocolDeviceAddress>> SortedChildDtmInfos { get; set; }

        public DtmSortOrderRequest(Guid invokeId) 
            : base(invokeId)
        {
            SortedChildDtmInfos = new List<CustomChildDtmInfo<ProtocolDeviceAddress>>();
        }
    }

    public class DtmSortOrderResponse : DtmResponseMessage
    {

    }
}
