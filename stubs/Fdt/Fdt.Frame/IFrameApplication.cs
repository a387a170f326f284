// Stand-in for Fdt.Frame.IFrameApplication, an interface of the FDT 2 standard (only what the parts call).
using Fdt.Frame.Ui;

namespace Fdt.Frame
{
    public interface IFrameApplication
    {
        IAuditTrail AuditTrail { get; }
        ITopology Topology { get; }

        Fdt.Frame.Ui.IFrameUi FrameUi { get; }
    }
}
