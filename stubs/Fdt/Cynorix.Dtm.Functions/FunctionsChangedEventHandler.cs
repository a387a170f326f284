// Stand-in for the FDT 2 standard's FunctionsChangedEventHandler delegate.
using System;

namespace Cynorix.Dtm.Functions
{
    public delegate void FunctionsChangedEventHandler(Guid dtmSystemTag, FunctionInfo functions);
}
