// Stand-in for the FDT 2 standard type of this name (no registry serves it): only what the parts call.
using System;

namespace Cynorix.Dtm.DataAccess
{

    /// <summary>Raised when a DTM's data set becomes modified or unmodified.</summary>
    public delegate void ModifiedInDtmChangedEventHandler(Guid dtmSystemTag, bool isModified);
}
