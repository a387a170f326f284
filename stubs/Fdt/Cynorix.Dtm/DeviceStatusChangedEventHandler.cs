// Stand-in for the FDT 2 standard's DeviceStatusChangedEventHandler delegate.
using System;

namespace Cynorix.Dtm
{
    public delegate void DeviceStatusChangedEventHandler(Guid dtmSystemTag, DeviceStatus newDeviceStatus);
}
