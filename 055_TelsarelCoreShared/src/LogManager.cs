/*
 * Each GetLogger call builds a new logger that keeps nothing but its name, and every level goes
 * through one private Write, so the line format and the Trace target change in one place; the
 * generic LogManager<T> only passes the type's full name as that name.
 */
using System;
using System.Diagnostics;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Shared
{
    /// <summary>
    /// Hands out loggers by name. Entries go to System.Diagnostics.Trace, one line each:
    /// time, level, logger name, method and message.
    /// </summary>
    public static class LogManager
    {
        public static ICoreLogger GetLogger(string name)
        {
            return new TraceLogger(name);
        }

        private sealed class TraceLogger : ICoreLogger
        {
            private readonly string _name;

            public TraceLogger(string name)
            {
                _name = name;
            }

            public void Info(string message, string method = null) => Write("INFO", message, method);

            public void Warning(string message, string method = null) => Write("WARN", message, method);

            public void Error(string message, string method = null) => Write("ERROR", message, method);

            /// <summary>
            /// A null exception logs the message alone; otherwise the exception text follows on its
            /// own line.
            /// </summary>
            public void Error(string message, Exception exception, string method = null) =>
                Write("ERROR", message + (exception == null ? string.Empty : Environment.NewLine + exception), method);

            public void Error(Exception exception, string method = null) => Write("ERROR", exception?.ToString(), method);

            private void Write(string level, string message, string method)
            {
                // The O format gives a round-trip timestamp; with method "Read" on logger "A.B"
                // the prefix reads "A.B.Read:", and without a method it reads just "A.B:".
                Trace.WriteLine($"{DateTime.Now:O} {level} {_name}{(method == null ? string.Empty : "." + method)}: {message}");
            }
        }
    }

    /// <summary>The logger named after the class T.</summary>
    public static class LogManager<T>
    {
        public static ICoreLogger GetLogger()
        {
            return LogManager.GetLogger(typeof(T).FullName);
        }
    }
}
