// Stand-in for Cynorix.Dtm.DataAccess.IDeviceData, a interface of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Dtm.DataAccess
{
    public interface IDeviceData
    {
    }
}
