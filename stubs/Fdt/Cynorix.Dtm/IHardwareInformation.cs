// Stand-in for Cynorix.Dtm.IHardwareInformation, a interface of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Dtm
{
    public interface IHardwareInformation
    {
    }
}
