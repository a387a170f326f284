// Stand-in for Cynorix.Dtm.DataAccess.ModifiedInDtmChangedEventHandler, the FDT 2 standard's notice of a changed modified-in-DTM state.
using System;

namespace Cynorix.Dtm.DataAccess
{
    public delegate void ModifiedInDtmChangedEventHandler(Guid dtmSystemTag, bool modifiedInDtm);
}
