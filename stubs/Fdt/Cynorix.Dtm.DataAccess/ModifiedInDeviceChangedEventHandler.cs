// Stand-in for the FDT 2 standard's ModifiedInDeviceChangedEventHandler delegate.
using System;

namespace Cynorix.Dtm.DataAccess
{
    public delegate void ModifiedInDeviceChangedEventHandler(Guid dtmSystemTag, bool modifiedInDevice);
}
