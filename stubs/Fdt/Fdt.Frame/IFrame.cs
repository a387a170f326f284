// Stand-in for the FDT 2 standard's Fdt.Frame.IFrame interface.
using System;
using Fdt.Frame.Ui;

namespace Fdt.Frame
{
    public interface IFrame
    {
        IAuditTrail AuditTrail { get; }
        Version FdtVersion { get; }
        IFrameUi FrameUi { get; }
        IPhysicalTopology PhysicalTopology { get; }
        IProcessImageValidation ProcessImageValidation { get; }
        ITopology Topology { get; }
        ITrace Trace { get; }
    }
}
