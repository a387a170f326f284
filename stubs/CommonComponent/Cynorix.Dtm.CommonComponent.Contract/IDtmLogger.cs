// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDtmLogger, an interface of the DTM component runtime (only what the parts call).
using System;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDtmLogger
    {
        void LogError(object source, string message);
        void LogError(object source, Exception exception, string message);

        void LogWarning(object source, string format, params object[] args);

        void LogInfo(object source, string format, params object[] args);

        void LogVerbose(object source, string format, params object[] args);
    }
}
