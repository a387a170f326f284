// Stand-in for Fdt.Frame.IDtmProxy, an interface of the FDT 2 standard (only what the parts call).
using System;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;

namespace Fdt.Frame
{
    public interface IDtmProxy : IDisposable
    {
        INetworkData NetworkData { get; }
        IProcessData ProcessData { get; }

        /// <summary>Gets the catalogue type of the DTM instance.</summary>
        Cynorix.Dtm.TypeInfo DtmType { get; }
    }
}
