// Stand-in for Cynorix.Dtm.INetworkInfoValidation, a interface of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Dtm
{
    public interface INetworkInfoValidation
    {
    }
}
