// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
namespace Fdt.Frame
{
    /// <summary>The frame application a DTM runs in.</summary>
    public interface IFrameApplication
    {
        IFrameTopology Topology { get; }

        IFrameUi FrameUi { get; }
    }
}
