/*
 * Checks that a DTM loaded through an InteractionManager comes back wrapped rather than as the
 * object itself, and that its progress reports, completion callbacks and events are moved onto the
 * manager's named dispatch thread. Each test builds a manager from a default configuration and
 * loads SampleDtm from this assembly's directory. Each test that loads a DTM disposes it before
 * the manager. Further tests cover a handler that blocks the dispatch thread, a progress callback
 * that throws, and loads that fail for a missing file or a class that is no DTM.
 */
using System;
using System.IO;
using System.Threading;
using Cynorix.Dtm;
using Cynorix.InteractionManagement;
using Cynorix.InteractionManagement.Configuration;
using Fdt.Deployment;
using Xunit;

namespace Cynorix.ClrExtension.Tests
{
    public class InteractionManagerTests
    {
        /// <summary>
        /// Thread name the manager gives its event invoker; handlers record
        /// Thread.CurrentThread.Name and compare it to this.
        /// </summary>
        private const string DispatchThreadName = "Interaction Manager Event Invoker";
        /// <summary>
        /// Upper bound for each event wait, so a lost callback makes WaitOne return false and the
        /// test fail rather than hang.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        /// <summary>
        /// Directory of this test assembly, used as the DTM root so the reference below resolves to
        /// SampleDtm here.
        /// </summary>
        private static string DtmRoot => Path.GetDirectoryName(typeof(SampleDtm).Assembly.Location);

        // The DTM assembly is this test assembly: <root>\Cynorix.ClrExtension.Tests.dll.
        private static DynamicClassReference Reference(string className) =>
            new DynamicClassReference(new AssemblyInfo("Cynorix.ClrExtension.Tests"), className);

        [Fact]
        public void LoadedDtmRunsCallsAndCallbacksOnTheDispatchThread()
        {
            using (IDisposable manager = new InteractionManager(new InteractionManagerConfiguration()))
            {
                // LoadDtm returns only the IDtm interface; the next two asserts show it is neither
                // SampleDtm nor SampleDtmInformation, yet property reads still reach SampleDtm's
                // default label.
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(DtmRoot, Reference(typeof(SampleDtm).FullName));
                Assert.IsNotType<SampleDtm>(dtm);
                Assert.IsNotType<SampleDtmInformation>(dtm.DtmInformation);
                Assert.Equal("Sample", dtm.DtmSystemGuiLabel);

                // Set on other threads and read only after the matching event has been signalled.
                string progressThread = null, callbackThread = null, eventThread = null;
                var callbackDone = new ManualResetEvent(false);
                var eventDone = new ManualResetEvent(false);
                dtm.OnlineStateChanged += (tag, state, error) => { eventThread = Thread.CurrentThread.Name; eventDone.Set(); };

                // SampleDtm reports progress and completes on its own "Sample DTM worker" thread,
                // so the asserts below show the manager re-raised both on the dispatch thread.
                IAsyncResult asyncResult = dtm.BeginConfiguration(
                    (info, state) => progressThread = Thread.CurrentThread.Name,
                    ar => { callbackThread = Thread.CurrentThread.Name; callbackDone.Set(); },
                    "state");
                // End is called after the callback: an End that returns first disposes the call and
                // drops a callback not yet run.
                Assert.True(callbackDone.WaitOne(Wait));
                dtm.EndConfiguration(asyncResult);
                // SampleDtm.Run raises OnlineStateChanged on its calling thread, but the handler
                // may run later on the dispatch thread, hence the wait below.
                dtm.Run();

                Assert.True(eventDone.WaitOne(Wait));
                Assert.Equal(DispatchThreadName, progressThread);
                Assert.Equal(DispatchThreadName, callbackThread);
                Assert.Equal(DispatchThreadName, eventThread);
                // The state object passed to BeginConfiguration comes back through the wrapped
                // IAsyncResult unchanged.
                Assert.Equal("state", asyncResult.AsyncState);

                ((IDisposable)dtm).Dispose();
                // Once the wrapper is disposed, further calls through it throw
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => dtm.Run());
            }
        }

        [Fact]
        public void JobsOfABlockedWorkerAreHandedOnByTheWatchdog()
        {
            using (IDisposable manager = new InteractionManager(new InteractionManagerConfiguration()))
            {
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(DtmRoot, Reference(typeof(SampleDtm).FullName));
                var release = new ManualResetEvent(false);
                var secondDone = new ManualResetEvent(false);
                string secondThread = null;
                int raised = 0;
                // The first event blocks its thread until release is set; any later event records
                // the thread it arrived on.
                dtm.OnlineStateChanged += (tag, state, error) =>
                {
                    // Interlocked because the two handlers may run on different threads at once;
                    // the first to increment gets 1.
                    if (Interlocked.Increment(ref raised) == 1)
                    {
                        release.WaitOne();
                    }
                    else
                    {
                        secondThread = Thread.CurrentThread.Name;
                        secondDone.Set();
                    }
                };

                // Two Run calls queue two events; the first holds the dispatch thread inside the
                // handler.
                dtm.Run();
                dtm.Run();

                // The first handler blocks the dispatch thread; the second event still arrives.
                Assert.True(secondDone.WaitOne(Wait));
                // With the dispatch thread still blocked, the second event must have run on
                // another thread.
                Assert.NotEqual(DispatchThreadName, secondThread);
                // Released before Dispose so the blocked handler can return.
                release.Set();
                ((IDisposable)dtm).Dispose();
            }
        }

        [Fact]
        public void AThrowingProgressCallbackLeavesTheDispatchThreadRunning()
        {
            using (IDisposable manager = new InteractionManager(new InteractionManagerConfiguration()))
            {
                IDtm dtm = ((IInteractionManager)manager).LoadDtm(DtmRoot, Reference(typeof(SampleDtm).FullName));
                var callbackDone = new ManualResetEvent(false);
                var eventDone = new ManualResetEvent(false);
                dtm.OnlineStateChanged += (tag, state, error) => eventDone.Set();

                // The progress callback throws, yet the completion callback and a later event must
                // still arrive within the wait.
                IAsyncResult asyncResult = dtm.BeginConfiguration(
                    (info, state) => { throw new InvalidOperationException("progress view closed"); },
                    ar => callbackDone.Set(),
                    null);
                Assert.True(callbackDone.WaitOne(Wait));
                dtm.EndConfiguration(asyncResult);
                dtm.Run();
                Assert.True(eventDone.WaitOne(Wait));
                ((IDisposable)dtm).Dispose();
            }
        }

        [Fact]
        public void LoadFailsForAMissingFileOrAClassThatIsNoDtm()
        {
            using (IDisposable manager = new InteractionManager(new InteractionManagerConfiguration()))
            {
                var interactionManager = (IInteractionManager)manager;
                // No assembly of this name exists under the root, so loading fails with
                // FileNotFoundException before any class is looked up.
                var missing = new DynamicClassReference(new AssemblyInfo("NoSuchDtm"), "X");
                Assert.Throws<FileNotFoundException>(() => interactionManager.LoadDtm(DtmRoot, missing));

                // NotADtm exists in this assembly but does not implement IDtm; the error names the
                // class.
                var error = Assert.Throws<InvalidOperationException>(
                    () => interactionManager.LoadDtm(DtmRoot, Reference(typeof(NotADtm).FullName)));
                Assert.Contains(typeof(NotADtm).FullName, error.Message);
            }
        }
    }
}
