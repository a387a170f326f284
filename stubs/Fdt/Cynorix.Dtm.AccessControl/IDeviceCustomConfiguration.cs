// Stand-in for Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration, a interface of the FDT 2 standard (only what the parts call).
using System;

namespace Cynorix.Dtm.AccessControl
{
    public interface IDeviceCustomConfiguration
    {
    }
}
