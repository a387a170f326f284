// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): writes log messages at or above the set level to System.Diagnostics.Trace and keeps them.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class LogService
    {
        private readonly List<string> _messages = new List<string>();

        public LogLevel Level { get; private set; }

        public string Source { get; private set; }

        public IList<string> Messages => _messages.AsReadOnly();

        public void Initialize(LogLevel level, string source)
        {
            Level = level;
            Source = source;
        }

        public void LogMessage(LogLevel level, string location, string message)
        {
            if (level < Level)
            {
                return;
            }

            string line = string.Format("{0} [{1}] {2} {3}: {4}", DateTime.Now.ToString("s"), level, Source, location, message);
            lock (_messages)
            {
                _messages.Add(line);
            }
            Trace.WriteLine(line);
        }
    }
}
