// Stand-in for the DTM component runtime's logger: writes a DTM's errors to the trace.
using System;
using System.Diagnostics;
using Cynorix.Dtm.CommonComponent.Contract;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DtmLogger : IDtmLogger
    {
        public void LogError(object source, string message)
        {
            Trace.TraceError("{0}: {1}", source, message);
        }

        public void LogError(object source, Exception exception, string message)
        {
            Trace.TraceError("{0}: {1} ({2})", source, message, exception);
        }
    }
}
