// Stand-in for Cynorix.Dtm.DeviceStatusChangedEventHandler, the FDT 2 standard's notice of a changed device status.
using System;

namespace Cynorix.Dtm
{
    public delegate void DeviceStatusChangedEventHandler(Guid dtmSystemTag, DeviceStatus deviceStatus);
}
