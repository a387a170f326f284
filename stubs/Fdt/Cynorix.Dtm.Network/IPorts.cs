// Stand-in for Cynorix.Dtm.Network.IPorts, a interface of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Dtm.Network
{
    public interface IPorts
    {
    }
}
