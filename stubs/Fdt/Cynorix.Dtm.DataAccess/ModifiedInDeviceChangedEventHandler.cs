// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Raised when the device's data becomes modified or unmodified.</summary>
    public delegate void ModifiedInDeviceChangedEventHandler(Guid dtmSystemTag, bool isModified);
}
