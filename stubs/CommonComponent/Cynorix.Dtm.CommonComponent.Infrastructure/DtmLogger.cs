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

        public void LogWarning(object source, string format, params object[] args)
        {
            Trace.TraceWarning("{0}: {1}", source, args.Length == 0 ? format : string.Format(format, args));
        }

        public void LogInfo(object source, string format, params object[] args)
        {
            Trace.TraceInformation("{0}: {1}", source, args.Length == 0 ? format : string.Format(format, args));
        }

        public void LogVerbose(object source, string format, params object[] args)
        {
            Trace.WriteLine(string.Format("{0}: {1}", source, args.Length == 0 ? format : string.Format(format, args)));
        }
    }
}
