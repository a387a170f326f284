/*
 * Parent channel contract: access to communication and scanning, the supported protocols, and a
 * settable switch for sequential communication.
 */
using System.Collections.Generic;

using Fdt;
using Cynorix.Communication;


namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IParentCommunicationChannelAsync
    {
        IParentCommunicationAsync Communication { get; }
        IScanningAsync Scanning { get; }

        IEnumerable<BusCategory> SupportedProtocols { get; }
        bool UseSequentialCommunication { get; set; }
    }
}
