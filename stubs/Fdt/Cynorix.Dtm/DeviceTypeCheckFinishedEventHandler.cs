// Stand-in for the FDT 2 standard's DeviceTypeCheckFinishedEventHandler delegate.
using System;

namespace Cynorix.Dtm
{
    public delegate void DeviceTypeCheckFinishedEventHandler(Guid dtmSystemTag, DeviceTypeCheckResult checkResult);
}
