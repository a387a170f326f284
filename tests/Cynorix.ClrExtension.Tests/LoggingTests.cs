/*
 * Records what an InteractionManager logs when configured with LogLevel.Parameters and a sink
 * named by its type. ListLogSink collects entries in a static list and HostFrame collects trace
 * messages. The test loads SampleDtm, reads a property, calls Init with the host frame and sends
 * one UI message. It then checks the load, property, method and async entries and their
 * parameters. A stored parameter is also written to a stream and read back, and a malformed stream
 * is rejected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Cynorix.Dtm;
using Cynorix.InteractionManagement;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Logging;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.ParameterInfos;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Xunit;

namespace Cynorix.ClrExtension.Tests
{
    /// <summary>A log sink as a configuration names it; keeps what it is given.</summary>
    public class ListLogSink : ILogSink
    {
        /// <summary>
        /// Static because the configuration names only the sink's type, so the test never holds the
        /// sink instance; it reads entries from here.
        /// </summary>
        public static readonly List<LogEntry> Entries = new List<LogEntry>();

        /// <summary>
        /// Settings are ignored; this sink needs none.
        /// </summary>
        public void Initialize(string settings)
        {
        }

        public void Save(LogEntry logEntry)
        {
            // Save may come from manager threads; the test takes the same lock when it copies the
            // list.
            lock (Entries)
            {
                Entries.Add(logEntry);
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>The host's frame as a DTM gets it; keeps the messages traced to it.</summary>
    public class HostFrame : IFrame, ITrace
    {
        /// <summary>
        /// Both TraceEvent overloads append the message text here, ignoring level, classification
        /// and data.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Only Trace is used by SampleDtm.Init; the other facets are null.
        /// </summary>
        public IAuditTrail AuditTrail => null;
        public Version FdtVersion => new Version(2, 0);
        public IFrameUi FrameUi => null;
        public IPhysicalTopology PhysicalTopology => null;
        public IProcessImageValidation ProcessImageValidation => null;
        public ITopology Topology => null;
        /// <summary>
        /// The frame is its own trace, so a DTM's trace calls land in Messages.
        /// </summary>
        public ITrace Trace => this;

        public void TraceEvent(TraceEventType eventType, string classification, string message, ISerializable[] data) => Messages.Add(message);

        public void TraceEvent(TraceEventType eventType, string classification, string message) => Messages.Add(message);
    }

    public class LoggingTests
    {
        [Fact]
        public void ConfiguredSinkGetsLoadAndCallEntriesWithStorableParameters()
        {
            var host = new HostFrame();
            // Parameters level is what makes the entries below carry parameter type names and
            // values.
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
                // Read only to produce the BeginGet and EndGet entries for DtmSystemGuiLabel.
                string label = dtm.DtmSystemGuiLabel;
                // The host frame is the fifth argument; SampleDtm traces "initialised" through it.
                dtm.Init("root", "data", Guid.Empty, new UserInfo(), host);
                IDtmUiMessaging messaging = dtm.DtmUiMessaging;
                // One SampleRequest is sent and ended at once, giving a Begin async entry for the
                // call.
                messaging.EndSendMessages(messaging.BeginSendMessages(new FdtList<DtmRequestMessage> { new SampleRequest() }, null, null));
            }

            List<LogEntry> entries;
            // Copied under the sink's lock so the asserts work on a fixed snapshot.
            lock (ListLogSink.Entries)
            {
                entries = ListLogSink.Entries.ToList();
            }

            // Single requires exactly one load entry in the list.
            var load = entries.OfType<LoadDtmLogEntry>().Single();
            Assert.Equal(typeof(SampleDtm).FullName, load.ClassName);
            Assert.Contains(entries.OfType<BeginGetLogEntry>(), e => e.PropertyName == "DtmSystemGuiLabel");
            // The first EndGet entry is the label read above; its parameter is written to a stream
            // further down.
            var end = entries.OfType<EndGetLogEntry>().First();

            // Init is logged by name with its five arguments and hands the DTM a wrapped frame, whose calls are logged too.
            var init = entries.OfType<BeginMethodLogEntry>().Single(e => e.MethodName == "Init");
            Assert.Equal(5, init.Parameters.Count);
            // The frame the DTM received has a type other than HostFrame, so it is a wrapper,
            // whose TraceEvent calls are logged and still reach the host.
            Assert.NotEqual(typeof(HostFrame).FullName, init.Parameters[4].TypeName);
            Assert.Contains(entries.OfType<BeginMethodLogEntry>(), e => e.MethodName == "TraceEvent");
            Assert.Equal(new[] { "initialised" }, host.Messages);

            // A UI message is logged under the DTM's own method name with its requests.
            var send = entries.OfType<BeginAsyncLogEntry>().Single(e => e.AsyncEntryType == AsyncLogEntryType.Begin && e.MethodName == "BeginSendMessages");
            Assert.Equal(typeof(FdtList<DtmRequestMessage>).FullName, send.Parameters.Single().TypeName);

            using (var stream = new MemoryStream())
            {
                // Writing the stored parameter and reading it back through the factory returns the
                // label value "Sample".
                end.Parameter.WriteTo(stream);
                stream.Position = 0;
                Assert.Equal("Sample", ParameterInfoFactory.CreateParameterInfoFromStream(stream).Value);
            }

            // Five arbitrary bytes are not a parameter stream the factory accepts, so it throws
            // InvalidDataException.
            Assert.Throws<InvalidDataException>(() => ParameterInfoFactory.CreateParameterInfoFromStream(new MemoryStream(new byte[] { 1, 2, 3, 4, 5 })));
        }
    }
}
