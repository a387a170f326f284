// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;
using Cynorix.Dtm.Network;

namespace Fdt.Frame
{

    /// <summary>The frame's handle on another DTM instance (dispose it when done).</summary>
    public interface IDtmProxy : IDisposable
    {
        string DtmSystemGuiLabel { get; }

        INetworkData NetworkData { get; }
    }
}
