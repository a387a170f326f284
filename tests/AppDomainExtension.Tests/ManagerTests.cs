/*
 * Checks, through AppDomainExtensionManager, which domain each DTM loaded from this test assembly
 * ends up in, and that calls still work across the domain boundary. Load asks the manager for a
 * proxy to DomainDtm under a root folder. DomainDtm reports its domain id through its label,
 * progress and abort messages, so comparing those strings with the test's own domain id shows
 * where each object runs. The tests cover the three creation modes, set by a configuration file or
 * passed to the constructor. They also cover calls, callbacks and events crossing the boundary, a
 * null result passing through, and unloading on dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Cynorix.Communication;
using Cynorix.Dtm;
using AppDomainExtension.Configuration;
using Cynorix.InteractionManagement.Configuration;
using Fdt;
using Fdt.Deployment;
using Xunit;

namespace AppDomainExtension.Tests
{
    public class ManagerTests
    {
        /// <summary>
        /// Upper bound for each wait on a callback thread, so a lost callback fails the test
        /// instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        // The DTM assembly is this test assembly: <root>/AppDomainExtension.Tests.dll.
        private static string Root => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Names DomainDtm by assembly name and full type name for the manager to load.
        /// </summary>
        private static DynamicClassReference DtmRef =>
            new DynamicClassReference(new AssemblyInfo("AppDomainExtension.Tests"), typeof(DomainDtm).FullName);

        private static string CurrentDomain => AppDomain.CurrentDomain.Id.ToString();

        /// <summary>
        /// The root is passed by ref as the manager's method requires, and any change made to it is
        /// dropped.
        /// </summary>
        private static IDtm Load(AppDomainExtensionManager manager, string root) => manager.CreateDtmProxy(ref root, DtmRef);

        /// <summary>
        /// Passes the creation mode directly instead of through a configuration file.
        /// </summary>
        private static AppDomainExtensionManager Manager(AppDomainCreationMode mode) =>
            new AppDomainExtensionManager(null, new AppDomainExtensionConfiguration { AppDomainCreationMode = mode }, new InteractionManagerConfiguration());

        [Theory]
        [InlineData(AppDomainCreationMode.SharedAppDomain, true, true)]
        [InlineData(AppDomainCreationMode.OneAppDomainPerFdtObject, false, false)]
        [InlineData(AppDomainCreationMode.OneAppDomainPerDtm, true, false)]
        public void ConfigurationFileSelectsTheDomainOfEachDtm(AppDomainCreationMode mode, bool sameRootShares, bool otherRootShares)
        {
            // The file sits next to the AppDomainExtension assembly and is named after it.
            var config = Path.Combine(Path.GetDirectoryName(typeof(AppDomainExtensionManager).Assembly.Location), "AppDomainExtension.config");
            // Written before the manager is created, with the mode enum written by its name.
            File.WriteAllText(config, "<AppDomainExtensionConfiguration xmlns=\"http://schemas.datacontract.org/2004/07/AppDomainExtension.Configuration\">"
                + "<AppDomainCreationMode>" + mode + "</AppDomainCreationMode></AppDomainExtensionConfiguration>");
            try
            {
                using (var manager = new AppDomainExtensionManager(null))
                {
                    // The same folder written two ways is two DTMs to the per-DTM mode.
                    string first = Load(manager, Root).DtmSystemGuiLabel;
                    string second = Load(manager, Root).DtmSystemGuiLabel;
                    // Names the same folder with different path text. Under OneAppDomainPerDtm
                    // this gives a domain of its own, so that mode expects first == second but
                    // first != other.
                    string other = Load(manager, Root.TrimEnd('/') + "/.").DtmSystemGuiLabel;

                    // In every mode the DTM runs outside the test's own domain.
                    Assert.NotEqual(CurrentDomain, first);
                    // SharedAppDomain expects both pairs to share, OneAppDomainPerDtm only the
                    // identical root, and OneAppDomainPerFdtObject neither.
                    Assert.Equal(sameRootShares, first == second);
                    Assert.Equal(otherRootShares, first == other);
                }
            }
            finally
            {
                // Deleted even when the test fails, so the other tests, which pass their
                // configuration directly, do not meet this file.
                File.Delete(config);
            }
        }

        [Fact]
        public void CallsCrossIntoTheDtmDomainAndBack()
        {
            using (var manager = Manager(AppDomainCreationMode.SharedAppDomain))
            {
                IDtm dtm = Load(manager, Root);

                // Read before renaming, while the label still holds the DTM domain's id.
                string dtmDomain = dtm.DtmSystemGuiLabel;
                dtm.DtmSystemGuiLabel = "renamed";
                Assert.Equal("renamed", dtm.DtmSystemGuiLabel);

                // Progress and completion come back into this domain with the DTM's values.
                string progress = null, progressDomain = null, callbackDomain = null;
                var called = new ManualResetEvent(false);
                IAsyncResult asyncResult = dtm.BeginConfiguration(
                    (info, state) => { progress = info.Message; progressDomain = CurrentDomain; },
                    ar => { callbackDomain = CurrentDomain; called.Set(); },
                    "state");
                // The worker sets the done event before calling back, so the EndConfiguration that
                // follows returns at once.
                Assert.True(called.WaitOne(Wait));
                dtm.EndConfiguration(asyncResult);
                Assert.Equal("state", asyncResult.AsyncState);
                // The message was computed in the DTM's domain, while both handlers recorded this
                // domain.
                Assert.Equal(dtmDomain, progress);
                Assert.Equal(CurrentDomain, progressDomain);
                Assert.Equal(CurrentDomain, callbackDomain);

                // Events come back too.
                var online = new ManualResetEvent(false);
                dtm.OnlineStateChanged += (tag, state, error) => { if (state == OnlineState.Connected) online.Set(); };
                // Run raises the event synchronously, but the wait still allows for delivery on
                // another thread.
                dtm.Run();
                Assert.True(online.WaitOne(Wait));

                // An abort callback handed to a channel of the DTM is called back with its message.
                ICommunication communication = dtm.Channels.CommunicationChannels.Single().Value.Communication;
                var tag = Guid.NewGuid();
                TestAbortMessage abort = null;
                var connected = new ManualResetEvent(false);
                // Only the abort and completion callbacks are given; progress and state are null.
                IAsyncResult connect = communication.BeginConnect(new TestConnectRequest { DtmSystemTag = tag },
                    message => abort = (TestAbortMessage)message, null, ar => connected.Set(), null);
                Assert.True(connected.WaitOne(Wait));
                communication.EndConnect(connect);
                Assert.Equal(tag, abort.CommunicationReference);
                // Domain is an int on the message, so it is turned into a string to compare with
                // the label.
                Assert.Equal(dtmDomain, abort.Domain.ToString());
            }
        }

        [Fact]
        public void ARoleTheDtmDoesNotOfferIsNull()
        {
            using (var manager = Manager(AppDomainCreationMode.SharedAppDomain))
            {
                IDtm dtm = Load(manager, Root);
                // DomainDtm answers null for every role id, and that null must come back through
                // the proxy as null.
                Assert.Null(dtm.GetDtmRoleAccess(Guid.NewGuid()));
            }
        }

        [Fact]
        public void DisposeUnloadsTheDomains()
        {
            IDtm dtm;
            using (var manager = Manager(AppDomainCreationMode.OneAppDomainPerFdtObject))
            {
                dtm = Load(manager, Root);
                Assert.NotEqual(CurrentDomain, dtm.DtmSystemGuiLabel);
            }

            // The domain is unloaded on dispose, so the next call through the proxy throws.
            Assert.Throws<AppDomainUnloadedException>(() => dtm.DtmSystemGuiLabel);
        }
    }
}
