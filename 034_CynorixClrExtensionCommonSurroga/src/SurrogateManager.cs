/*
 * Hosts DTM objects in a process of their own for a remote caller. It loads DTMs, info builders,
 * static functions and UI functions through an interaction manager, registers each one in a
 * managed object table, and returns the table's reference to it. Setup supplies the remote
 * invocation and the object table, and Initialize builds the UI host, the application domain
 * extension manager and the interaction manager; later calls depend on both. UI loading and
 * control creation run on the GUI thread through SynchronizationContext.Send. Window calls branch
 * on the application domain creation mode: with Off, windows are created here and tracked in a
 * list, and otherwise the application domain manager handles them.
 */
namespace Cynorix.ClrExtension.Common.Surrogate
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using AppDomainExtension;
    using AppDomainExtension.Configuration;
    using AppDomainExtension.Hosting;
    using Cynorix.ClrExtension.Common.Messages;
    using Cynorix.ClrExtension.Common.ObjectManagement.Interfaces;
    using Fdt.Deployment;
    using Cynorix.Dtm;
    using Cynorix.Dtm.Ui;
    using Cynorix.InteractionManagement;
    using Cynorix.InteractionManagement.Configuration;
    using OEMFDTContainer.Runtime.Fdt2Runtime.InteractionManagers;
    using ClrExtension.Exceptions;
    using Cynorix.ClrExtension.Common;
    using Cynorix.ClrExtension.Common.HostProcess;
    using Cynorix.ClrExtension.Common.HostProcess.App;
    using Cynorix.Dtm.Functions;
    using Fdt.Frame;
    using SynchronizationContext = Cynorix.ClrExtension.Common.HostProcess.App.SynchronizationContext;

    /// <summary>
    /// The constructor records Thread.CurrentThread as the server thread, so the instance has to be
    /// created on that thread. ChangeCulture later updates that thread and the GUI thread passed
    /// in.
    /// </summary>
    internal class SurrogateManager : ISurrogateManager
    {
        /// <summary>
        /// Win32 index of the window style slot for SetWindowLong. CreateClientWindow uses it to
        /// turn its HwndSource window into a child window.
        /// </summary>
        public const int GWL_STYLE = -16; // 0xFFFFFFF0

        public const Int32 VK_SHIFT = 0x10;
        public const Int32 VK_CONTROL = 0x11;
        public const Int32 VK_MENU = 0x12;

        /// <summary>
        /// OR-ed together, these two bits become the whole style in CreateClientWindow and replace
        /// whatever HwndSource set. WS_CHILD lets the window be parented inside another window.
        /// </summary>
        public const uint WS_CHILD = 0x40000000;
        public const uint WS_CLIPCHILDREN = 0x02000000;

        /// <summary>
        /// CreateClientWindow combines FRAMECHANGED with NOMOVE, NOSIZE and NOZORDER. Windows then
        /// re-applies the changed style without moving, resizing or reordering the window.
        /// </summary>
        public const uint SWP_FRAMECHANGED = 0x0020;
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOMOVE = 0x0002;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_NOACTIVATE = 0x0010;
        public const uint SWP_ASYNCWINDOWPOS = 0x4000;

        /// <summary>
        /// Win32 keyboard message ids. WM_KEYFIRST and WM_KEYLAST bound the range from 0x0100 to
        /// 0x0108.
        /// </summary>
        public const uint WM_KEYFIRST = 0x0100;
        public const uint WM_KEYDOWN = 0x0100;
        public const uint WM_KEYUP = 0x0101;
        public const uint WM_CHAR = 0x0102;
        public const uint WM_DEADCHAR = 0x0103;
        public const uint WM_SYSKEYDOWN = 0x0104;
        public const uint WM_SYSKEYUP = 0x0105;
        public const uint WM_SYSCHAR = 0x0106;
        public const uint WM_SYSDEADCHAR = 0x0107;
        public const uint WM_KEYLAST = 0x0108;

        public const uint WM_IME_STARTCOMPOSITION = 0x010D;
        public const uint WM_IME_ENDCOMPOSITION = 0x010E;
        public const uint WM_IME_COMPOSITION = 0x010F;
        public const uint WM_IME_KEYLAST = 0x010F;

        /// <summary>
        /// ChangeCulture sets the UI culture on both threads. The GUI thread comes from the caller,
        /// and the server thread is the one that ran the constructor.
        /// </summary>
        private readonly Thread _mainGuiThread;
        private readonly Thread _serverThread;

        /// <summary>
        /// Created in Initialize. It resolves root paths and loads every DTM object, and Dispose
        /// disposes it only when it implements IDisposable.
        /// </summary>
        private IInteractionManager _interactionManager;
        /// <summary>
        /// Set by Setup. Each loaded object is registered here and callers get back only the
        /// ObjectReference. Later calls resolve those references through this table.
        /// </summary>
        private IManagedObjectTable _managedObjectTable;

        private IUiHost _uiHost;
        /// <summary>
        /// Holds one entry per window created locally, that is only in Off mode. Entries are added
        /// by CreateHostWindow and removed by CloseDtmUserInterface, and lookups compare the GUID
        /// in WindowReference.Reference.
        /// </summary>
        private List<HostWindowInfo> _hostWindows;

        /// <summary>
        /// Calls back into the remote process, for example to deliver a window's close request to
        /// the caller's handler.
        /// </summary>
        private IGenericInvocation _remoteInvocation;
        /// <summary>
        /// Handles windows and UI proxies whenever the creation mode is not Off. Dispose releases
        /// it and sets the field to null, so a second Dispose skips it.
        /// </summary>
        private AppDomainExtensionManager _appDomainLoader;
        /// <summary>
        /// Assigned in Initialize. Its AppDomainCreationMode decides, for each UI and window call,
        /// whether the work is done here or by _appDomainLoader. With no configuration string it is
        /// Off.
        /// </summary>
        private AppDomainExtensionConfiguration _appDomainConfiguration;

        public SurrogateManager(Thread mainGuiThread)
        {
            this._mainGuiThread = mainGuiThread;
            this._serverThread = Thread.CurrentThread;
        }

        /// <summary>
        /// The load and window methods dereference these fields without checks, so Setup has to run
        /// before them.
        /// </summary>
        public void Setup(IGenericInvocation remoteInvocation, IManagedObjectTable managedObjectTable)
        {
            this._managedObjectTable = managedObjectTable;
            this._remoteInvocation = remoteInvocation;
        }

        /// <summary>
        /// The interaction manager is disposed only when it implements IDisposable, and the field
        /// is not cleared. The application domain loader is cleared after disposal, so repeated
        /// calls do not dispose it twice.
        /// </summary>
        public void Dispose()
        {
            if (this._interactionManager != null)
            {
                var disposable = this._interactionManager as IDisposable;
                disposable?.Dispose();
            }

            if (this._appDomainLoader != null)
            {
                this._appDomainLoader.Dispose();
                this._appDomainLoader = null;
            }
        }

        /// <summary>
        /// Builds the per-process state in a fixed order. The UI host comes first because the
        /// application domain manager takes it. Then come the application domain configuration, the
        /// container configuration, the application domain manager, and finally the interaction
        /// manager followed by Initialize(true). If deserialization throws, the exception
        /// propagates and the fields assigned before that point keep their new values.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "The object will be disposed later.")]
        public void Initialize(string serializedInteractionManagerConfiguration, string appDomainExtensionConfiguration)
        {
            this._uiHost = new UiHost();

            // A null or empty string selects mode Off, so every window and UI call takes the local
            // path.
            if (string.IsNullOrEmpty(appDomainExtensionConfiguration))
            {
                this._appDomainConfiguration = new AppDomainExtensionConfiguration() { AppDomainCreationMode = AppDomainCreationMode.Off };
            }
            else
            {
                this._appDomainConfiguration = DeserialzieAppDomainConfiguration(appDomainExtensionConfiguration);
            }

            // This container configuration does not depend on the arguments. It goes only to the
            // application domain manager.
            var containerConfig = InteractionManagerConfigLoader.LoadConfiguration();

            this._appDomainLoader = new AppDomainExtensionManager(this._uiHost, _appDomainConfiguration, containerConfig);

            this._hostWindows = new List<HostWindowInfo>();

            InteractionManagerConfiguration interactionManagerConfig = null;
            // With a null or empty string the configuration stays null, and the parameterless
            // InteractionManager constructor is used.
            if (!string.IsNullOrEmpty(serializedInteractionManagerConfiguration))
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(serializedInteractionManagerConfiguration)))
                {
                    interactionManagerConfig = (InteractionManagerConfiguration)new DataContractSerializer(typeof(InteractionManagerConfiguration)).ReadObject(reader);
                }
            }

            if (interactionManagerConfig != null)
            {
                this._interactionManager = new InteractionManager(interactionManagerConfig);
            }
            else
            {
                this._interactionManager = new InteractionManager();
            }

            this._interactionManager.Initialize(true);
        }

        /// <summary>
        /// dtmRootPath is passed by ref and is overwritten with the path the interaction manager
        /// resolves, so the caller learns the root actually used. An exception from either
        /// resolving or loading is wrapped in ClrExtensionException, whose message lists the
        /// assembly path, assembly name and class name. A null result raises the same exception
        /// without an inner one. On success the DTM is registered under IDtm.
        /// </summary>
        public ObjectReference LoadDtm(ref string dtmRootPath, DynamicClassReference dtmRef)
        {
            IDtm dtm;
            try
            {
                dtmRootPath = _interactionManager.ResolveRootPath(dtmRootPath, dtmRef.AssemblyInfo);
                dtm = this._interactionManager.LoadDtm(dtmRootPath, dtmRef);
            }
            catch (Exception e)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(dtmRef), e);
            }

            if (dtm == null)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(dtmRef));
            }

            return this._managedObjectTable.AddLocalObject<IDtm>(dtm);
        }

        /// <summary>
        /// The root path is resolved on the calling thread and written back to the caller. Send
        /// then runs DoLoadDtmUi on the GUI thread, waits for it and returns its reference.
        /// Exceptions from this resolution are not wrapped, unlike those in LoadDtm.
        /// </summary>
        public ObjectReference LoadDtmUi(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
        {
            dtmRootPath = _interactionManager.ResolveDtmUiFunctionRootPath(dtmRootPath, assemblyInfo);

            return SynchronizationContext.Send<string, AssemblyInfo, UiFunctionInfo, ObjectReference>(this.DoLoadDtmUi, dtmRootPath, assemblyInfo, uiFunctionInfo);
        }

        /// <summary>
        /// Follows the same resolve, load, wrap-on-failure and register sequence as LoadDtm, and
        /// registers the object under IDtmInfoBuilder.
        /// </summary>
        public ObjectReference LoadDtmInfoBuilder(ref string dtmRootPath, DynamicClassReference dtmInfoRef)
        {
            IDtmInfoBuilder dtmInfoBuilder;
            try
            {
                dtmRootPath = _interactionManager.ResolveRootPath(dtmRootPath, dtmInfoRef.AssemblyInfo);
                dtmInfoBuilder = this._interactionManager.LoadDtmInfoBuilder(dtmRootPath, dtmInfoRef);
            }
            catch (Exception e)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(dtmInfoRef), e);
            }

            if (dtmInfoBuilder == null)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(dtmInfoRef));
            }

            return this._managedObjectTable.AddLocalObject<IDtmInfoBuilder>(dtmInfoBuilder);
        }

        /// <summary>
        /// Follows the same sequence as LoadDtm, and registers the result under IStaticFunction.
        /// </summary>
        public ObjectReference LoadStaticFunction(ref string dtmRootPath, DynamicClassReference staticFunctionRef)
        {
            IStaticFunction staticFunction;
            try
            {
                dtmRootPath = _interactionManager.ResolveRootPath(dtmRootPath, staticFunctionRef.AssemblyInfo);
                staticFunction = this._interactionManager.LoadStaticFunction(dtmRootPath, staticFunctionRef);
            }
            catch (Exception e)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(staticFunctionRef), e);
            }

            if (staticFunction == null)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(staticFunctionRef));
            }

            return this._managedObjectTable.AddLocalObject<IStaticFunction>(staticFunction);
        }

        /// <summary>
        /// The reference's ImplementedInterface name is parsed into a type, and that type picks the
        /// interface used for the table lookup. If it names IDtmUiFunctionModal, for example, the
        /// object is fetched with GetObject&lt;IDtmUiFunctionModal&gt;. Any other type falls back
        /// to IDtmUiFunction. A null lookup result raises ArgumentException for dtmUiFunctionRef.
        /// </summary>
        public HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, ObjectReference closeRequestHandler, ObjectReference dtmUiFunctionRef, ObjectReference dtmUiStatus)
        {
            IDtmUiFunction dtmUiFunction;
            var type = TypeParser.GetType(dtmUiFunctionRef.ImplementedInterface);
            if (type == typeof(IDtmUiFunctionModal))
            {
                dtmUiFunction = this._managedObjectTable.GetObject<IDtmUiFunctionModal>(dtmUiFunctionRef);
            }
            else if (type == typeof(IDtmUiFunctionNonModal))
            {
                dtmUiFunction = this._managedObjectTable.GetObject<IDtmUiFunctionNonModal>(dtmUiFunctionRef);
            }
            else
            {
                dtmUiFunction = this._managedObjectTable.GetObject<IDtmUiFunction>(dtmUiFunctionRef);
            }

            if (dtmUiFunction == null)
            {
                throw new ArgumentException(Resources.CouldNotFoundSpecifiedDtmUiFunction, nameof(dtmUiFunctionRef));
            }

            IUiStatusFacade remoteStatus = null;
            // The status reference is optional. If it is null, a null status goes to window
            // creation. Otherwise the reference is turned into a remote object through
            // GetOrAddRemoteObject and cast to IUiStatusFacade.
            if (dtmUiStatus != null)
            {
                remoteStatus = (IUiStatusFacade)this._managedObjectTable.GetOrAddRemoteObject(dtmUiStatus);
            }

            // With any application domain isolation mode, window creation is delegated to the
            // application domain manager and the window is not recorded in _hostWindows.
            // ShowHostWindow and CloseDtmUserInterface must take the same branch for the same mode,
            // because the local list would not contain the reference. For the same reason its close
            // request is relayed straight to the given handler, not looked up by HandleUiCloseRequest.
            if (this._appDomainConfiguration.AppDomainCreationMode != AppDomainCreationMode.Off)
            {
                // The lambda calls the remote handler synchronously with the window reference as
                // its only parameter, the same call shape HandleUiCloseRequest builds.
                return this._appDomainLoader.CreateHostWindow(hostWindowConfiguration, windowReference => this._remoteInvocation.InvokeMethod(closeRequestHandler, new MethodReference(MethodType.SynchronousMethod), new[] { ParameterCarrier.Create(windowReference) }), dtmUiFunction, remoteStatus);
            }

            // Only non-modal functions supply action sets for the window. A
            // NotImplementedException from either getter is swallowed. If StandardActions returns
            // a value and CustomActions then throws, standardActions keeps that value and
            // customActions stays null.
            IStandardActions standardActions = null;
            IApplicationSpecificActions customActions = null;
            var nonModal = dtmUiFunction as IDtmUiFunctionNonModal;
            if (nonModal != null)
            {
                try
                {
                    standardActions = nonModal.StandardActions;
                    customActions = nonModal.CustomActions;
                }
                catch (NotImplementedException)
                {
                }
            }

            var window = this._uiHost.CreateWindow(hostWindowConfiguration, remoteStatus, standardActions, customActions);

            // A fresh GUID identifies the window. HandleUiCloseRequest is passed as the callback,
            // so the window's close event is routed back through this manager to the remote
            // handler.
            var hostWindowReference = new HostWindowReference(Guid.NewGuid());
            var hostWindowInfo = new HostWindowInfo((this.HandleUiCloseRequest)) { Window = window, CloseRequestHandler = closeRequestHandler, WindowReference = hostWindowReference, DtmUiFunction = dtmUiFunction };

            this._hostWindows.Add(hostWindowInfo);

            return hostWindowInfo.WindowReference;
        }

        /// <summary>
        /// Returns the host window's HWND once the control is attached. It returns IntPtr.Zero when
        /// the reference is unknown, when the function is not an IDtmUiControlFunction, or when
        /// CreateControl returns neither a WinForms Control nor a WPF UIElement. WinForms is tested
        /// first, so an object that is both is hosted as a WinForms control.
        /// </summary>
        public IntPtr ShowHostWindow(HostWindowReference hostWindowReference)
        {
            if (this._appDomainConfiguration.AppDomainCreationMode != AppDomainCreationMode.Off)
            {
                return this._appDomainLoader.ShowHostWindowEx(hostWindowReference);
            }

            var hostWindowInfo = this._hostWindows.FirstOrDefault(it => it.WindowReference.Reference == hostWindowReference.Reference);
            if (hostWindowInfo == null)
            {
                return IntPtr.Zero;
            }

            var controlFunction = hostWindowInfo.DtmUiFunction as IDtmUiControlFunction;
            if (controlFunction == null)
            {
                return IntPtr.Zero;
            }

            // CreateControl runs on the GUI thread through Send, because the controls it builds
            // belong to the thread that creates them.
            var result = SynchronizationContext.Send<object>(() => controlFunction.CreateControl());

            var winFormsControl = result as Control;
            if (winFormsControl != null)
            {
                hostWindowInfo.Window.HostWinFormsControl(winFormsControl);
                return hostWindowInfo.Window.Win32Handle;
            }

            var wpfControl = result as UIElement;
            if (wpfControl != null)
            {
                hostWindowInfo.Window.HostWpfControl(wpfControl);
                return hostWindowInfo.Window.Win32Handle;
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Selects the lookup interface the same way CreateHostWindow does, but the fallback is
        /// IDtmUiControlFunction. The whole creation, including the application domain branch, then
        /// runs on the GUI thread through Send, which returns the HWND.
        /// </summary>
        public IntPtr CreateClientWindow(ObjectReference dtmUiFunctionRef)
        {
            IDtmUiControlFunction dtmUiControlFunction;
            var type = TypeParser.GetType(dtmUiFunctionRef.ImplementedInterface);
            if (type == typeof(IDtmUiFunctionModal))
            {
                dtmUiControlFunction = this._managedObjectTable.GetObject<IDtmUiFunctionModal>(dtmUiFunctionRef);
            }
            else if (type == typeof(IDtmUiFunctionNonModal))
            {
                dtmUiControlFunction = this._managedObjectTable.GetObject<IDtmUiFunctionNonModal>(dtmUiFunctionRef);
            }
            else
            {
                dtmUiControlFunction = this._managedObjectTable.GetObject<IDtmUiControlFunction>(dtmUiFunctionRef);
            }

            if (dtmUiControlFunction == null)
            {
                throw new ArgumentException(Resources.CouldNotFoundSpecifiedDtmUiFunction, nameof(dtmUiFunctionRef));
            }

            return SynchronizationContext.Send<IntPtr>(() => CreateClientWindow(dtmUiControlFunction));
        }

        /// <summary>
        /// In Off mode, wraps the control in an HwndSource child window and returns its raw HWND so
        /// the caller can parent it. The style is replaced outright, and SetWindowPos with
        /// FRAMECHANGED makes that change take effect. SizeToContent is Manual so the parent sets
        /// the size. InputSite becomes the keyboard site; when tabbing leaves the WPF content,
        /// TabbingFinished moves focus to the remote parent window. The content is set on the host
        /// before the host becomes RootVisual.
        /// </summary>
        private IntPtr CreateClientWindow(IDtmUiControlFunction dtmUiControlFunction)
        {
            if (this._appDomainConfiguration.AppDomainCreationMode != AppDomainCreationMode.Off)
            {
                return this._appDomainLoader.CreateClientWindow(dtmUiControlFunction);
            }

            var content = dtmUiControlFunction.CreateControl();

            var hwndSource = new HwndSource(new HwndSourceParameters("TODO") { WindowStyle = 0 });
            var hwnd = hwndSource.Handle;
            NativeMethods.SetWindowLong(hwnd, GWL_STYLE, WS_CHILD | WS_CLIPCHILDREN);
            NativeMethods.SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER);
            hwndSource.SizeToContent = SizeToContent.Manual;

            var host = new WpfHost(hwndSource);
            host.SetContent(content);
            var siteImpl = new InputSite(hwndSource);
            ((IKeyboardInputSink)hwndSource).KeyboardInputSite = siteImpl;
            siteImpl.TabbingFinished += host.MoveFocusToRemoteParentWindow;
            hwndSource.RootVisual = host;
            hwndSource.AddHook(host.WndHook);

            return hwnd;
        }

        /// <summary>
        /// Presents an object that implements both the non-modal and the modal interfaces as
        /// IDtmUiFunctionDualMode. Every member forwards to the non-modal view; the modal reference
        /// is only checked in the constructor.
        /// </summary>
        private class DtmDualModeUiWrapper : IDtmUiFunctionDualMode
        {
            private readonly IDtmUiFunctionNonModal _nonModal;
            private readonly IDtmUiFunctionModal _modal;

            /// <summary>
            /// A null argument raises ArgumentNullException, and a missing interface raises
            /// ArgumentException. Event handlers are attached only after both checks pass, so a
            /// failed construction leaves no subscriptions on the object.
            /// </summary>
            public DtmDualModeUiWrapper(object dualModeUi)
            {
                if (dualModeUi == null)
                {
                    throw new ArgumentNullException(nameof(dualModeUi));
                }

                this._nonModal = dualModeUi as IDtmUiFunctionNonModal;
                if (this._nonModal == null)
                {
                    throw new ArgumentException($"The dual mode UI should implements the interface {nameof(IDtmUiFunctionNonModal)}.", nameof(dualModeUi));
                }

                this._modal = dualModeUi as IDtmUiFunctionModal;
                if (this._modal == null)
                {
                    throw new ArgumentException($"The dual mode UI should implements the interface {nameof(IDtmUiFunctionModal)}.", nameof(dualModeUi));
                }

                this._nonModal.DataSourceChanged += this.HandleDataSourceChanged;
                this._nonModal.ParametersSummaryStateChanged += this.HandleParametersSummaryStateChanged;
                this._nonModal.ServiceModeActiveChanged += this.HandleServiceModeActiveChanged;
            }

            public IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progress, AsyncCallback callback, object asyncState)
            {
                return this._nonModal.BeginInit(dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);
            }

            public void EndInit(IAsyncResult asyncResult)
            {
                this._nonModal.EndInit(asyncResult);
            }

            public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
            {
                return this._nonModal.BeginClose(progress, callback, asyncState);
            }

            public FunctionResult EndClose(IAsyncResult asyncResult)
            {
                return this._nonModal.EndClose(asyncResult);
            }

            public string DtmSystemGuiLabel {
                get { return this._nonModal.DtmSystemGuiLabel;}
                set { this._nonModal.DtmSystemGuiLabel = value; }
            }

            public TraceEventType TraceLevel {
                get { return this._nonModal.TraceLevel;}
                set { this._nonModal.TraceLevel = value; }
            }

            /// <summary>
            /// The explicit cast throws InvalidCastException if the wrapped object does not
            /// implement IDtmUiControlFunction.
            /// </summary>
            public object CreateControl()
            {
                return ((IDtmUiControlFunction)this._nonModal).CreateControl();
            }

            public void ControlLoaded()
            {
                ((IDtmUiControlFunction)this._nonModal).ControlLoaded();
            }

            public UiOperationMode OperationMode => this._nonModal.OperationMode;

            public event DataSourceChangedHandler DataSourceChanged;
            /// <summary>
            /// The handler is copied to a local before the null check, so an unsubscribe between
            /// the check and the call cannot cause a NullReferenceException. The other two Invoke
            /// methods follow the same pattern.
            /// </summary>
            private void InvokeDataSourceChanged(DataSource newDataSource)
            {
                var handler = DataSourceChanged;
                if (handler != null)
                {
                    handler(newDataSource);
                }
            }

            public event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged;
            private void InvokeParametersSummaryStateChanged(ParametersSummaryState newSummaryState)
            {
                var handler = ParametersSummaryStateChanged;
                if (handler != null)
                {
                    handler(newSummaryState);
                }
            }

            public event ServiceModeActiveChangedHandler ServiceModeActiveChanged;
            private void InvokeServiceModeActiveChanged(bool serviceModeIsActive, string descriptor)
            {
                var handler = ServiceModeActiveChanged;
                if (handler != null)
                {
                    handler(serviceModeIsActive, descriptor);
                }
            }

            public ParametersSummaryState CurrentParameterSummaryState => this._nonModal.CurrentParameterSummaryState;

            public DataSource CurrentDataSource => this._nonModal.CurrentDataSource;

            public IApplicationSpecificActions CustomActions => this._nonModal.CustomActions;

            public IStandardActions StandardActions => this._nonModal.StandardActions;

            /// <summary>
            /// These handlers are attached to the wrapped object's events in the constructor. They
            /// re-raise each event unchanged on the wrapper, so subscribers to the wrapper receive
            /// the inner notifications.
            /// </summary>
            private void HandleDataSourceChanged(DataSource newDataSource)
            {
                this.InvokeDataSourceChanged(newDataSource);
            }

            private void HandleParametersSummaryStateChanged(ParametersSummaryState newSummaryState)
            {
                this.InvokeParametersSummaryStateChanged(newSummaryState);
            }

            private void HandleServiceModeActiveChanged(bool serviceModeIsActive, string descriptor)
            {
                this.InvokeServiceModeActiveChanged(serviceModeIsActive, descriptor);
            }
        }

        /// <summary>
        /// Outside Off mode the call is delegated. In Off mode the reference has to name a window
        /// still in the list, because the lookup result is used without a check. The window is
        /// force-closed, removed from the list, and then Cleanup detaches its event handlers.
        /// </summary>
        public void CloseDtmUserInterface(HostWindowReference hostWindowReference)
        {
            if (this._appDomainConfiguration.AppDomainCreationMode != AppDomainCreationMode.Off)
            {
                this._appDomainLoader.CloseDtmUserInterface(hostWindowReference);
                return;
            }

            var hostWindowInfo = this._hostWindows.FirstOrDefault(it => it.WindowReference.Reference == hostWindowReference.Reference);

            hostWindowInfo.Window.ForceClose();

            this._hostWindows.Remove(hostWindowInfo);

            hostWindowInfo.Cleanup();
        }

        /// <summary>
        /// Sets only CurrentUICulture, not CurrentCulture, and only on these two threads. Other
        /// threads keep their culture.
        /// </summary>
        public void ChangeCulture(CultureInfo culture)
        {
            this._mainGuiThread.CurrentUICulture = culture;
            this._serverThread.CurrentUICulture = culture;
        }

        /// <summary>
        /// Forwards a remote call to the object table's local dispatcher, which resolves the target
        /// reference and invokes the method.
        /// </summary>
        public InvokeResult InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers)
        {
            return this._managedObjectTable.LocalInvocation.InvokeMethod(target, method, parameterCarriers);
        }

        /// <summary>
        /// Forwards a remote dispose request for a registered object to the table's local
        /// dispatcher.
        /// </summary>
        public void InvokeDispose(ObjectReference target)
        {
            this._managedObjectTable.LocalInvocation.InvokeDispose(target);
        }

        /// <summary>
        /// Produces three labelled lines and prints "(null)" for each missing value. For example, a
        /// null assemblyInfo and a UiAppFunctionInfo with ClassName "X" give "Assembly Path:
        /// (null)", "Assembly Name: (null)" and "Class Name: X".
        /// </summary>
        private static string FormatLoadErrorMessage(
            AssemblyInfo assemblyInfo,
            UiFunctionInfo uiFunctionInfo)
        {
            var sb = new StringBuilder();

            sb.AppendLine("Failed to load a DTM object in the surrogate process.");
            sb.Append("Assembly Path: ");
            if (assemblyInfo != null && assemblyInfo.Path != null)
            {
                sb.AppendLine(assemblyInfo.Path.ToString());
            }
            else
            {
                sb.AppendLine("(null)");
            }

            sb.Append("Assembly Name: ");
            if (assemblyInfo != null && assemblyInfo.Name != null)
            {
                sb.AppendLine(assemblyInfo.Name);
            }
            else
            {
                sb.AppendLine("(null)");
            }

            var className = GetClassName(uiFunctionInfo);
            sb.Append("Class Name: ");
            sb.AppendLine(className ?? "(null)");

            return sb.ToString();
        }

        /// <summary>
        /// classReference itself is dereferenced, so it must not be null. Only AssemblyInfo, its
        /// members and ClassName are checked for null.
        /// </summary>
        private static string FormatLoadErrorMessage(
            DynamicClassReference classReference)
        {
            var sb = new StringBuilder();

            sb.AppendLine("Failed to load a DTM object in the surrogate process.");
            sb.Append("Assembly Path: ");
            if (classReference.AssemblyInfo != null && classReference.AssemblyInfo.Path != null)
            {
                sb.AppendLine(classReference.AssemblyInfo.Path.ToString());
            }
            else
            {
                sb.AppendLine("(null)");
            }

            sb.Append("Assembly Name: ");
            if (classReference.AssemblyInfo != null && classReference.AssemblyInfo.Name != null)
            {
                sb.AppendLine(classReference.AssemblyInfo.Name);
            }
            else
            {
                sb.AppendLine("(null)");
            }
            sb.Append("Class Name: ");
            sb.AppendLine(classReference.ClassName ?? "(null)");

            return sb.ToString();
        }

        /// <summary>
        /// Returns ClassName only for the three subtypes tested. Any other UiFunctionInfo, and
        /// null, yields null, which the message prints as "(null)".
        /// </summary>
        private static string GetClassName(UiFunctionInfo uiFunctionInfo)
        {
            var uiControlFunctionInfo = uiFunctionInfo as UiControlFunctionInfo;
            if (uiControlFunctionInfo != null)
            {
                return uiFunctionInfo.ClassName;
            }

            var uiAppFunctionInfo = uiFunctionInfo as UiAppFunctionInfo;
            if (uiAppFunctionInfo != null)
            {
                return uiFunctionInfo.ClassName;
            }

            var uiCommandFunctionInfo = uiFunctionInfo as UiCommandFunctionInfo;
            if (uiCommandFunctionInfo != null)
            {
                return uiFunctionInfo.ClassName;
            }

            return null;
        }

        /// <summary>
        /// Runs on the GUI thread. It gets either a proxy from the application domain manager or
        /// the function loaded directly. Failures and null results are wrapped as in LoadDtm, using
        /// the UI overload of the message.
        /// </summary>
        private ObjectReference DoLoadDtmUi(string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
        {
            IDtmUiFunction dtmUiFunction;
            try
            {
                if (this._appDomainConfiguration.AppDomainCreationMode != AppDomainCreationMode.Off)
                {
                    dtmUiFunction = this._appDomainLoader.CreateDtmUiFunctionProxy(ref dtmRootPath, assemblyInfo,
                        uiFunctionInfo);
                }
                else
                {
                    dtmUiFunction = this._interactionManager.LoadDtmUiFunction(dtmRootPath, assemblyInfo, uiFunctionInfo);
                }
            }
            catch (Exception e)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(assemblyInfo, uiFunctionInfo), e);
            }

            if (dtmUiFunction == null)
            {
                throw new ClrExtensionException(FormatLoadErrorMessage(assemblyInfo, uiFunctionInfo));
            }

            // AddLocalObject infers its type argument from the variable's static type, so each
            // cast picks the interface the object is registered under. The tests run in the order
            // dual mode, non-modal, modal, command, plain. An object matching several interfaces
            // is registered under the first match.
            var dualModeUi = dtmUiFunction as IDtmUiFunctionDualMode;
            if (dualModeUi != null)
            {
                return this._managedObjectTable.AddLocalObject(dualModeUi);
            }

            var nonModalUi = dtmUiFunction as IDtmUiFunctionNonModal;
            if (nonModalUi != null)
            {
                return this._managedObjectTable.AddLocalObject(nonModalUi);
            }

            var modalUi = dtmUiFunction as IDtmUiFunctionModal;
            if (modalUi != null)
            {
                return this._managedObjectTable.AddLocalObject(modalUi);
            }

            var uiCommandFunction = dtmUiFunction as ICommandFunction;
            if (uiCommandFunction != null)
            {
                // Command functions are wrapped so that the table registers one object exposing
                // both the UI lifecycle and command execution as IDtmUiCommandFunction.
                var wrapper = new DtmUiCommandFunctionWrapper(dtmUiFunction);

                return this._managedObjectTable.AddLocalObject(wrapper);
            }

            return this._managedObjectTable.AddLocalObject(dtmUiFunction);
        }


        /// <summary>
        /// Joins the IDtmUiFunction and ICommandFunction views of one object. Init, close, label
        /// and trace members go to the UI view, and execute and cancel go to the command view. The
        /// constructor requires both interfaces.
        /// </summary>
        private class DtmUiCommandFunctionWrapper : IDtmUiCommandFunction
        {
            private readonly IDtmUiFunction _uiFunction;
            private readonly ICommandFunction _commandFunction;

            public DtmUiCommandFunctionWrapper(object uiCommandFunction)
            {
                if (uiCommandFunction == null)
                {
                    throw new ArgumentNullException(nameof(uiCommandFunction));
                }

                this._uiFunction = uiCommandFunction as IDtmUiFunction;
                if (this._uiFunction == null)
                {
                    throw new ArgumentException($"The DTM UI Command Function should implements the interface {nameof(IDtmUiFunctionNonModal)}.", nameof(uiCommandFunction));
                }

                this._commandFunction = uiCommandFunction as ICommandFunction;
                if (this._commandFunction == null)
                {
                    throw new ArgumentException($"The DTM UI Command Function should implements the interface {nameof(IDtmUiFunctionModal)}.", nameof(uiCommandFunction));
                }
            }

            public IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progress, AsyncCallback callback, object asyncState)
            {
                return this._uiFunction.BeginInit(dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);
            }

            public void EndInit(IAsyncResult asyncResult)
            {
                this._uiFunction.EndInit(asyncResult);
            }

            public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
            {
                return this._uiFunction.BeginClose(progress, callback, asyncState);
            }

            public FunctionResult EndClose(IAsyncResult asyncResult)
            {
                return this._uiFunction.EndClose(asyncResult);
            }

            public string DtmSystemGuiLabel {
                get { return this._uiFunction.DtmSystemGuiLabel;}
                set { this._uiFunction.DtmSystemGuiLabel = value; }
            }

            public TraceEventType TraceLevel {
                get { return this._uiFunction.TraceLevel;}
                set { this._uiFunction.TraceLevel = value; }
            }

            public IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
            {
                return this._commandFunction.BeginExecute(functionId, parameters, progress, callback, asyncState);
            }

            public void CancelExecute(IAsyncResult asyncResult)
            {
                this._commandFunction.CancelExecute(asyncResult);
            }

            public FunctionResult EndExecute(IAsyncResult asyncResult)
            {
                return this._commandFunction.EndExecute(asyncResult);
            }
        }

        /// <summary>
        /// Reads an AppDomainExtensionConfiguration written by DataContractSerializer. Both readers
        /// are disposed when the method returns or throws.
        /// </summary>
        private static AppDomainExtensionConfiguration DeserialzieAppDomainConfiguration(string configurationXml)
        {
            using (var stringReader = new StringReader(configurationXml))
            {
                using (var reader = XmlReader.Create(stringReader))
                {
                    return (AppDomainExtensionConfiguration)new DataContractSerializer(typeof(AppDomainExtensionConfiguration)).ReadObject(reader);
                }
            }
        }

        /// <summary>
        /// Ties a locally created window to its reference, the remote close handler and the UI
        /// function. It also relays the window's events while it is attached.
        /// </summary>
        private class HostWindowInfo
        {
            private readonly Action<HostWindowReference> _closeRequest;
            private IUiHostWindow _window;

            public HostWindowInfo(Action<HostWindowReference> closeRequest)
            {
                this._closeRequest = closeRequest;
            }

            public IUiHostWindow Window
            {
                get
                {
                    return this._window;
                }

                // The value must not be null, because handlers are attached to it directly.
                // Detaching from the previous window first ensures an entry never listens to two
                // windows.
                set
                {
                    if (this._window != null)
                    {
                        this._window.UiControlLoaded -= this.HandleUiControlLoaded;
                        this._window.UiCloseRequest -= this.HandleCloseRequest;
                    }

                    this._window = value;
                    this._window.UiControlLoaded += this.HandleUiControlLoaded;
                    this._window.UiCloseRequest += this.HandleCloseRequest;
                }
            }

            public HostWindowReference WindowReference { get; set; }

            public ObjectReference CloseRequestHandler { get; set; }

            public IDtmUiFunction DtmUiFunction { get; set; }

            /// <summary>
            /// After this the entry no longer reacts to the window's load or close events, even if
            /// the window still raises them.
            /// </summary>
            public void Cleanup()
            {
                if (this._window != null)
                {
                    this._window.UiControlLoaded -= this.HandleUiControlLoaded;
                    this._window.UiCloseRequest -= this.HandleCloseRequest;
                }

                this._window = null;
            }

            /// <summary>
            /// Passes this entry's own reference to HandleUiCloseRequest, which finds the entry
            /// again by that reference.
            /// </summary>
            private void HandleCloseRequest()
            {
                this._closeRequest.Invoke(WindowReference);
            }

            /// <summary>
            /// Tells the UI function that its control has loaded. Functions that are not control
            /// functions are skipped.
            /// </summary>
            private void HandleUiControlLoaded()
            {
                var controlUi = this.DtmUiFunction as IDtmUiControlFunction;
                controlUi?.ControlLoaded();
            }
        }

        /// <summary>
        /// Finds the entry by GUID and synchronously invokes its remote CloseRequestHandler with
        /// the window reference as the only parameter. The entry has to still be in the list,
        /// because the lookup result is not checked.
        /// </summary>
        private void HandleUiCloseRequest(HostWindowReference windowReference)
        {
            var hostWindowInfo = this._hostWindows.FirstOrDefault(it => it.WindowReference.Reference == windowReference.Reference);

            var methodRef = new MethodReference(MethodType.SynchronousMethod);

            var parameters = new[] { ParameterCarrier.Create(hostWindowInfo.WindowReference) };

            this._remoteInvocation.InvokeMethod(hostWindowInfo.CloseRequestHandler, methodRef, parameters);
        }
    }
}
