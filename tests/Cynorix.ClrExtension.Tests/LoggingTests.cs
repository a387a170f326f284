using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cynorix.Dtm;
using Cynorix.InteractionManagement;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.ParameterInfos;
using Fdt.Deployment;
using Xunit;

namespace Cynorix.ClrExtension.Tests
{
    /// <summary>A log sink as a configuration names it; keeps what it is given.</summary>
    public class ListLogSink : ILogSink
    {
        public static readonly List<LogEntry> Entries = new List<LogEntry>();

        public void Initialize(string settings)
        {
        }

        public void Save(LogEntry logEntry)
        {
            lock (Entries)
            {
                Entries.Add(logEntry);
            }
        }

        public void Dispose()
        {
        }
    }

    public class LoggingTests
    {
        [Fact]
        public void ConfiguredSinkGetsLoadAndCallEntriesWithStorableParameters()
        {
            var configuration = new InteractionManagerConfiguration
            {
                LogLevel = LogLevel.Parameters,
                LogSinks = new List<LogSinkConfiguration> { new LogSinkConfiguration { TypeName = typeof(ListLogSink).AssemblyQualifiedName } }
            };
            using (var manager = new InteractionManager(configuration))
            {
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(
                    Path.GetDirectoryName(typeof(SampleDtm).Assembly.Location),
                    new DynamicClassReference(new AssemblyInfo("Cynorix.ClrExtension.Tests"), typeof(SampleDtm).FullName));
                string label = dtm.DtmSystemGuiLabel;
            }

            List<LogEntry> entries;
            lock (ListLogSink.Entries)
            {
                entries = ListLogSink.Entries.ToList();
            }

            var load = entries.OfType<LoadDtmLogEntry>().Single();
            Assert.Equal(typeof(SampleDtm).FullName, load.ClassName);
            Assert.Contains(entries.OfType<BeginGetLogEntry>(), e => e.PropertyName == "DtmSystemGuiLabel");
            var end = entries.OfType<EndGetLogEntry>().Single();

            using (var stream = new MemoryStream())
            {
                end.Parameter.WriteTo(stream);
                stream.Position = 0;
                Assert.Equal("Sample", ParameterInfoFactory.CreateParameterInfoFromStream(stream).Value);
            }

            Assert.Throws<InvalidDataException>(() => ParameterInfoFactory.CreateParameterInfoFromStream(new MemoryStream(new byte[] { 1, 2, 3, 4, 5 })));
        }
    }
}
