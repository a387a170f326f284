/*
 * Runs a DTM behind the ClrExtension proxies with both ends in one process. An
 * ObjectManagerService with a server-side ManagedObjectTable is started under a fresh id, and an
 * ObjectManagerServiceChannel connects to that id and backs a client-side table. Calls on a proxy
 * cross the channel to LoadingSurrogate, which passes them to the server table's local invocation.
 * Events and callbacks from the server come back through TableInvocation into the client table.
 * The second test uses a table with no channel to check how carried parameter values are rebuilt
 * on arrival.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Cynorix.ClrExtension.Common.HostProcess;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.ClrExtension.Common.ObjectManagement;
using Cynorix.ClrExtension.Common.ObjectManagement.Interfaces;
using Cynorix.ClrExtension.Common.ObjectManagement.RemoteProxies;
using Cynorix.ClrExtension.Common.Proxy;
using Cynorix.Dtm;
using Cynorix.InteractionManagement;
using Cynorix.InteractionManagement.Configuration;
using Fdt.Deployment;
using Xunit;

namespace Cynorix.ClrExtension.Tests
{
    /// <summary>
    /// The surrogate client's channel and object table against the surrogate server over the named-pipe
    /// transport, in one process: on Mono, named semaphores do not reach another process, so the start
    /// handshake of SurrogateProcess cannot run here.
    /// </summary>
    public class SurrogateTransportTests
    {
        /// <summary>
        /// Every wait for the other end is bounded by this, so a lost message fails the test after
        /// ten seconds instead of hanging it.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void DtmInTheSurrogateIsCalledThroughItsProxyAndReleased()
        {
            // A new GUID per run keeps this service's id distinct from any other instance.
            string id = Guid.NewGuid().ToString("D");
            using (var interactionManager = new InteractionManager(new InteractionManagerConfiguration()))
            {
                var service = new ObjectManagerService();
                var serverTable = new ManagedObjectTable(service);
                service.Setup(new LoadingSurrogate(interactionManager, serverTable));
                service.Start(id);

                // The channel needs its invocation target before the client table exists, and the
                // table needs the channel. So TableInvocation is created empty and its Table is
                // filled in afterward. A call arriving before that assignment would find Table
                // null.
                var clientInvocation = new TableInvocation();
                var channel = new ObjectManagerServiceChannel(id, clientInvocation);
                channel.Connect();
                var clientTable = new ManagedObjectTable(channel);
                clientInvocation.Table = clientTable;
                try
                {
                    // The root path is passed by ref, and LoadingSurrogate.LoadDtm overwrites it
                    // with the path the interaction manager resolves.
                    string rootPath = Path.GetDirectoryName(typeof(SampleDtm).Assembly.Location);
                    // Only an ObjectReference comes back from the server. GetOrAddRemoteObject
                    // turns it into a proxy, which is why the DTM, and DtmInformation read through
                    // it, are RemoteProxyBase instances rather than SampleDtm objects.
                    ObjectReference reference = channel.LoadDtm(ref rootPath, new DynamicClassReference(new AssemblyInfo("Cynorix.ClrExtension.Tests"), typeof(SampleDtm).FullName));
                    var dtm = (IDtm)clientTable.GetOrAddRemoteObject(reference);

                    Assert.IsAssignableFrom<RemoteProxyBase>(dtm);
                    Assert.Equal("Sample", dtm.DtmSystemGuiLabel);
                    IDtmInformation information = dtm.DtmInformation;
                    Assert.IsAssignableFrom<RemoteProxyBase>(information);

                    // reported starts at Disconnected, so reading Connected after the wait proves
                    // that Run raised OnlineStateChanged and that the event crossed back to the
                    // client handler.
                    var eventDone = new ManualResetEvent(false);
                    OnlineState reported = OnlineState.Disconnected;
                    OnlineStateChangedEventHandler handler = (tag, state, error) => { reported = state; eventDone.Set(); };
                    dtm.OnlineStateChanged += handler;
                    dtm.Run();
                    Assert.True(eventDone.WaitOne(Wait));
                    Assert.Equal(OnlineState.Connected, reported);

                    string progressMessage = null;
                    var callbackDone = new ManualResetEvent(false);
                    // Two client delegates travel with the call: a progress handler and a
                    // completion callback. EndConfiguration is called only after the callback has
                    // fired. The test then checks that the progress text arrived and that the
                    // "state" object came back unchanged as AsyncState.
                    IAsyncResult asyncResult = dtm.BeginConfiguration((info, state) => progressMessage = info.Message, ar => callbackDone.Set(), "state");
                    Assert.True(callbackDone.WaitOne(Wait));
                    dtm.EndConfiguration(asyncResult);
                    Assert.Equal("configuring", progressMessage);
                    Assert.Equal("state", asyncResult.AsyncState);

                    // BeginRelease is expected to surface NotSupportedException to the caller
                    // through the proxy.
                    Assert.Throws<NotSupportedException>(() => dtm.BeginRelease(false, null, null, null));

                    // The handler is detached before the proxies are disposed. Disposing both
                    // proxies must remove the DTM from the server table and leave the client table
                    // with no objects.
                    dtm.OnlineStateChanged -= handler;
                    ((IDisposable)information).Dispose();
                    ((IDisposable)dtm).Dispose();
                    Assert.Null(serverTable.GetObject<IDtm>(reference));
                    Assert.False(clientTable.HasObjects);
                }
                finally
                {
                    // The channel is closed before the service it connects to, and this runs
                    // whether or not an assertion failed.
                    channel.Dispose();
                    service.Dispose();
                }
            }
        }

        [Fact]
        public void ACarriedValueIsBuiltOnlyAsTheParameterTypeItGoesTo()
        {
            // No channel is needed because only local invocation is used. The lambda is registered
            // as Action<string>, so a carried string reaches it. An Item does not, and the failure
            // comes back in InvokeResult.Exception instead of being thrown. ExceptionInfo.Resolve
            // turns it back into a SerializationException.
            var table = new ManagedObjectTable(null);
            string received = null;
            ObjectReference target = table.AddLocalObject<Action<string>>(text => received = text);

            table.LocalInvocation.InvokeMethod(target, new MethodReference(MethodType.InvokeCallback), new[] { ParameterCarrier.Create("text") });
            InvokeResult refused = table.LocalInvocation.InvokeMethod(target, new MethodReference(MethodType.InvokeCallback), new[] { ParameterCarrier.Create(new Item()) });

            Assert.Equal("text", received);
            Assert.IsType<System.Runtime.Serialization.SerializationException>(ExceptionInfo.Resolve(refused.Exception));
        }

        /// <summary>What SurrogateProcess is for its channel: the way to its own table.</summary>
        private class TableInvocation : IGenericInvocation
        {
            /// <summary>
            /// Assigned after construction, once the client table exists; every call through this
            /// class goes to it.
            /// </summary>
            public IManagedObjectTable Table;

            /// <summary>
            /// Incoming calls from the server are run against objects registered in the client
            /// table, such as the event handler and delegates passed in the DTM test.
            /// </summary>
            public InvokeResult InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers)
            {
                return Table.LocalInvocation.InvokeMethod(target, method, parameterCarriers);
            }

            public void InvokeDispose(ObjectReference target)
            {
                Table.LocalInvocation.InvokeDispose(target);
            }
        }

        /// <summary>
        /// The loading and invoking part of the surrogate manager (034 SurrogateManager, which joins the
        /// build with AppDomainExtension): loads through the interaction manager and registers the DTM.
        /// </summary>
        private class LoadingSurrogate : ISurrogateManager
        {
            private readonly IInteractionManager _interactionManager;
            private readonly IManagedObjectTable _table;

            public LoadingSurrogate(IInteractionManager interactionManager, IManagedObjectTable table)
            {
                _interactionManager = interactionManager;
                _table = table;
            }

            /// <summary>
            /// Resolving first means LoadDtm receives the resolved path, and the caller sees that
            /// same path through the ref parameter. The loaded DTM is registered in the server
            /// table, and the resulting reference is what the client turns into a proxy.
            /// </summary>
            public ObjectReference LoadDtm(ref string dtmRootPath, DynamicClassReference dtmRef)
            {
                dtmRootPath = _interactionManager.ResolveRootPath(dtmRootPath, dtmRef.AssemblyInfo);
                return _table.AddLocalObject(_interactionManager.LoadDtm(dtmRootPath, dtmRef));
            }

            public InvokeResult InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers)
            {
                return _table.LocalInvocation.InvokeMethod(target, method, parameterCarriers);
            }

            public void InvokeDispose(ObjectReference target)
            {
                _table.LocalInvocation.InvokeDispose(target);
            }

            /// <summary>
            /// Only loading a DTM, invoking and disposing are supported. Any other surrogate call
            /// throws NotSupportedException, so a test that reaches one fails at once. Dispose does
            /// nothing, because the test itself disposes the interaction manager and the table's
            /// service.
            /// </summary>
            public void Initialize(string interactionManagerConfiguration, string appDomainExtensionConfiguration) => throw new NotSupportedException();
            public ObjectReference LoadDtmUi(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo) => throw new NotSupportedException();
            public ObjectReference LoadDtmInfoBuilder(ref string dtmRootPath, DynamicClassReference dtmInfoRef) => throw new NotSupportedException();
            public ObjectReference LoadStaticFunction(ref string dtmRootPath, DynamicClassReference staticFunctionRef) => throw new NotSupportedException();
            public HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, ObjectReference closeRequestHandler, ObjectReference dtmUiFunctionRef, ObjectReference uiStatusRef) => throw new NotSupportedException();
            public IntPtr ShowHostWindow(HostWindowReference hostWindowReference) => throw new NotSupportedException();
            public IntPtr CreateClientWindow(ObjectReference dtmUiFunctionRef) => throw new NotSupportedException();
            public void CloseDtmUserInterface(HostWindowReference hostWindowReference) => throw new NotSupportedException();
            public void ChangeCulture(CultureInfo culture) => throw new NotSupportedException();
            public void Dispose()
            {
            }
        }
    }
}
