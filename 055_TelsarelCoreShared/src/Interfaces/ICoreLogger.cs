using System;

namespace Telsarel.Core.Shared.Interfaces
{
    /// <summary>
    /// The log of one class or assembly. The optional method names the member that logs.
    /// </summary>
    public interface ICoreLogger
    {
        void Info(string message, string method = null);

        void Warning(string message, string method = null);

        void Error(string message, string method = null);

        void Error(string message, Exception exception, string method = null);

        void Error(Exception exception, string method = null);
    }
}
