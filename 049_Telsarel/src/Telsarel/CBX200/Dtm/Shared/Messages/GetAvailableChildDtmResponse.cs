/*
 * Response listing the available child DTM entries, each typed with the base protocol device
 * address; the constructor starts the list empty rather than null.
 */
using System.Collections.Generic;
using Cynorix.Dtm;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.Custom;

namespace Telsarel.CBX200.Dtm.Shared.Messages
{
    public class GetAvailableChildDtmResponse : DtmResponseMessage
    {
        public List<CustomChildDtmInfo<ProtocolDeviceAddress>> ChildDtmInfos { get; set; }

        public GetAvailableChildDtmResponse()
        {
            ChildDtmInfos = new List<CustomChildDtmInfo<ProtocolDeviceAddress>>();
        }
    }
}
