// Stand-in for Cynorix.Dtm.DataAccess.ModifiedInDeviceChangedEventHandler, the FDT 2 standard's notice of a changed modified-in-device state.
using System;

namespace Cynorix.Dtm.DataAccess
{
    public delegate void ModifiedInDeviceChangedEventHandler(Guid dtmSystemTag, bool modifiedInDevice);
}
