/*
 * Stores log entries in a temporary .sdf file through DatabaseLogSink and reads them back with
 * LogEntryReader. The first test writes five kinds of entries and compares their fields one by
 * one. The second shows that exception data of an unsupported type makes the read throw. xUnit
 * creates a new instance for each test, so each test gets its own file name, which Dispose
 * deletes.
 */
using System;
using System.IO;
using System.Linq;
using Cynorix.InteractionManagement.Logging.LogEntries;
using Cynorix.InteractionManagement.Logging.ParameterInfos;
using SydaRio.FdtContainer.DbLogSinks;
using Xunit;

namespace SydaRio.FdtContainer.Tests
{
    public class DbLogSinkTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps the files of separate test instances apart.
        /// </summary>
        private readonly string _file = Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N") + ".sdf");

        public void Dispose()
        {
            File.Delete(_file);
        }

        [Fact]
        public void LogEntriesOfSeveralKindsAreStoredAndReadBack()
        {
            var begin = new BeginMethodLogEntry { MethodName = "Connect", ThreadName = "worker", Timestamp = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc) };
            // The parameters are an integer, a 9000-character string that must come back whole,
            // and a null parameter.
            begin.SetParameters(new[] { ParameterInfoFactory.Create(42), ParameterInfoFactory.Create(new string('p', 9000)), ParameterInfoFactory.CreateNull() }.ToList().AsReadOnly());
            // The end, exception and event entries are each built from the begin entry.
            var end = new EndMethodLogEntry(begin) { ReturnValue = ParameterInfoFactory.Create(true) };
            var failure = new ExceptionLogEntry(begin) { Exception = new InvalidOperationException("device gone") };
            var forwarded = new EventForwardedLogEntry(begin);
            forwarded.SetEventHandlers(new[] { "OnA", "OnB" }.ToList().AsReadOnly());
            var staticFunction = new LoadStaticFunctionLogEntry { AssemblyName = "Dtm.dll", ClassName = "Functions" };

            var sink = new DatabaseLogSink();
            // Initialize opens the file, and the using block disposes the sink before the reader
            // opens the same file.
            sink.Initialize(_file);
            using (sink)
            {
                foreach (LogEntry entry in new LogEntry[] { begin, end, failure, forwarded, staticFunction })
                {
                    sink.Save(entry);
                }
            }

            var read = new LogEntryReader().Read(_file);
            Assert.Equal(5, read.Count);
            var readBegin = read.OfType<BeginMethodLogEntry>().Single();
            Assert.Equal("Connect", readBegin.MethodName);
            Assert.Equal("worker", readBegin.ThreadName);
            Assert.Equal(begin.Timestamp, readBegin.Timestamp);
            // Parameter values come back as text: 42 becomes "42", and the null parameter has a
            // null Value and IsNull set.
            Assert.Equal(new[] { "42", new string('p', 9000), null }, readBegin.Parameters.Select(p => p.Value));
            Assert.True(readBegin.Parameters[2].IsNull);
            Assert.Equal("True", read.OfType<EndMethodLogEntry>().Single().ReturnValue.Value);
            var readFailure = read.OfType<ExceptionLogEntry>().Single().Exception;
            Assert.IsType<InvalidOperationException>(readFailure);
            Assert.Equal("device gone", readFailure.Message);
            Assert.Equal(new[] { "OnA", "OnB" }, read.OfType<EventForwardedLogEntry>().Single().EventHandlers);
            var readStatic = read.OfType<LoadStaticFunctionLogEntry>().Single();
            Assert.Equal("Functions", readStatic.ClassName);
        }

        [Fact]
        public void StoredExceptionDataOfOtherTypesIsNotRebuilt()
        {
            var failure = new ExceptionLogEntry(1) { Exception = new InvalidOperationException("device gone") };
            // Storing a Version in the exception's Data is enough to make the later read fail.
            failure.Exception.Data["firmware"] = new Version(1, 2);
            var sink = new DatabaseLogSink();
            sink.Initialize(_file);
            using (sink)
            {
                sink.Save(failure);
            }

            // The save itself succeeds; only the read throws SerializationException.
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new LogEntryReader().Read(_file));
        }
    }
}
