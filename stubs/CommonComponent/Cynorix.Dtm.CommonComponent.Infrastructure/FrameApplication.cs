// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Fdt.Frame;
using Fdt.Frame.Ui;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>The frame application a DTM runs in: its project topology (and no user interface here).</summary>
    public class FrameApplication : IFrameApplication
    {
        public FrameApplication(ITopology topology, IFrameUi frameUi = null)
        {
            Topology = topology;
            FrameUi = frameUi;
        }

        public ITopology Topology { get; }

        public IFrameUi FrameUi { get; }

        /// <summary>The frame's audit trail (none unless one is set).</summary>
        public IAuditTrail AuditTrail { get; set; }
    }
}
