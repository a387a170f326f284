/*
 * Groups the frame application's audit trail, frame UI and topology services.
 */
using Fdt.Frame;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IFrameApplicationAsync   
    {
        IAuditTrail AuditTrail { get; }

        IFrameUiAsync FrameUi { get; }

        ITopologyAsync Topology { get; }
    }
}
