// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Fdt.Frame;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>The frame application a DTM runs in: its project topology (and no user interface here).</summary>
    public class FrameApplication : IFrameApplication
    {
        public FrameApplication(IFrameTopology topology, IFrameUi frameUi = null)
        {
            Topology = topology;
            FrameUi = frameUi;
        }

        public IFrameTopology Topology { get; }

        public IFrameUi FrameUi { get; }
    }
}
