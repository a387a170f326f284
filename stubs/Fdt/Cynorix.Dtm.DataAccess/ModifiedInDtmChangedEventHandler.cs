// Stand-in for the FDT 2 standard's ModifiedInDtmChangedEventHandler delegate.
using System;

namespace Cynorix.Dtm.DataAccess
{
    public delegate void ModifiedInDtmChangedEventHandler(Guid dtmSystemTag, bool modifiedInDtm);
}
