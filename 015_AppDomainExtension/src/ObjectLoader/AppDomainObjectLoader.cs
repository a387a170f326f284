/*
 * Runs inside a child domain: AppDomainExtensionManager creates it there and reaches it through a
 * remoting proxy whose lease never expires. Initialize must be called first, because every Create*
 * method uses the interaction manager it sets. Each Create* method unwraps its parameter carrier,
 * lets the interaction manager resolve the root path, writes that path back through ref, loads the
 * object and returns a marshaller the other domain can call. Before loading a UI function it makes
 * sure a WPF Application exists. CreateClientWindow hosts a control function's visual in a child
 * HwndSource and records the host so Close can dispose it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Hosting;
using AppDomainExtension.Utility;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement;
using Cynorix.InteractionManagement.Configuration;

namespace AppDomainExtension.ObjectLoader
{
/// <summary>
/// AppDomainObjectLoader lives in the target appdomain and is the managed entrypoint into the target appdomain. Used by AppDomainExtensionManager via reflection.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class AppDomainObjectLoader :
    MarshalByRefObject, IAppDomainObjectLoader, IDisposable
{
    #region constructors
    /// <summary>
    /// Creates the loader and lets the target appdomain resolve assemblies that are already loaded.
    /// </summary>
    public AppDomainObjectLoader()
        {
        // The handler stays attached for the domain's lifetime, and the manager unloads the domain
        // as a whole.
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;
        }
    #endregion

    #region IDisposable Members
    /// <summary>
    /// Disposes the interaction manager and cleans up third party components.
    /// </summary>
    public void Dispose()
        {
        // The interaction manager is disposed only when it implements IDisposable; before
        // Initialize it is null, the as cast yields null, and nothing is disposed.
        var idisposable = _interactionManager as IDisposable;
        if (idisposable != null)
            {
            idisposable.Dispose();
            }

        CleanupThirdPartyComponents();
        }

    /// <summary>
    /// Wraps the reflection cleanup so that no exception leaves Dispose.
    /// </summary>
    private static void CleanupThirdPartyComponents()
        {
        // Remove Microsoft.Windows.Shell's message-only window before this thread exits.
        // SystemParameter2.CurrentSystemParameters is an unmanaged singleton that leaks.
        try
            {
            CleanupSystemParameter2();
            }
        catch (Exception)
            {
            // Ignore failure to free unmanaged resources.
            }
        }

    private static void CleanupSystemParameter2()
        {
        try
            {
            // Finds the assembly by a name prefix among the loaded assemblies, so nothing happens
            // unless a loaded component brought it in.
            var shellAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(assembly => assembly.FullName.StartsWith("Microsoft.Windows.Shell,"));
            if (shellAssembly == null)
                {
                return; // PDTM is not using Microsoft.Windows.Shell.
                }

            // Reference these by name to avoid a link dependency on the Microsoft.Windows.Shell.dll
            var type = shellAssembly.GetType("Microsoft.Windows.Shell.SystemParameters2", false);
            // Fields are read by private name through reflection. Each missing step returns early,
            // and the catch swallows any exception from the lookups.
            var singletonField = type.GetField("_threadLocalSingleton", BindingFlags.Static | BindingFlags.NonPublic);
            if (singletonField == null)
                {
                return;
                }

            var windowHandleField = type.GetField("_messageHwnd", BindingFlags.Instance | BindingFlags.NonPublic);
            if (windowHandleField == null)
                {
                return;
                }

            var singleton = singletonField.GetValue(null);
            if (singleton == null)
                {
                return;
                }

            // The handle field is disposed only if its value implements IDisposable.
            var windowHandle = windowHandleField.GetValue(singleton) as IDisposable;
            if (windowHandle != null)
                {
                windowHandle.Dispose();
                }
            }
        catch (Exception)
            {
            // Ignore failures
            }
        }
    #endregion

    #region initialisation and cleanup

    /// <summary>
    /// A null carrier builds an InteractionManager with default settings; otherwise the carried
    /// configuration is unwrapped in this domain and passed to the constructor.
    /// </summary>
    public void Initialize([SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "TODO")] ParameterCarrier<InteractionManagerConfiguration> configuration = null)
        {
        if (configuration == null)
            {
            _interactionManager = new InteractionManager();
            }
        else
            {
            _interactionManager = new InteractionManager(configuration.Get());
            }

        _interactionManager.Initialize(true);
        }

    /// <summary>
    /// Called before the first UI function is loaded, not in Initialize: DTMs, info builders and
    /// static functions need no WPF, so they also load where WPF is missing (Mono).
    /// </summary>
    private static void CreateWpfApplication()
        {
        // WPF allows one Application per domain, so an existing one is reused.
        if (Application.Current != null)
            {
            return;
            }

        // Constructing the Application sets Application.Current. OnExplicitShutdown keeps it alive
        // when DTM windows close, so later UI functions in this domain still find it.
        var app = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
        }
    #endregion

    #region DtmUiFunction
    /// <summary>
    /// Both carriers are required; a null one throws ArgumentException before WPF is set up. The
    /// root path is resolved with ResolveDtmUiFunctionRootPath, unlike the other Create* methods.
    /// The marshaller class is chosen by testing non-modal first (dual mode if also modal), then
    /// modal, then control, with the plain marshaller as fallback.
    /// </summary>
    public IDtmUiFunctionRemoteable CreateDtmUiFunctionMarshaller(ref string dtmRootPath, ParameterCarrier<AssemblyInfo> assemblyInfoCarrier, ParameterCarrier<UiFunctionInfo> uiFunctionInfoCarrier)
        {
        if (assemblyInfoCarrier == null)
            {
            throw new ArgumentException("AssemblyInfo cannot be null", "assemblyInfoCarrier");
            }

        if (uiFunctionInfoCarrier == null)
            {
            throw new ArgumentException("UiFunctionInfo cannot be null", "uiFunctionInfoCarrier");
            }

        CreateWpfApplication();

        var assemblyInfo = assemblyInfoCarrier.Get();
        var uiFunctionInfo = uiFunctionInfoCarrier.Get();
        // Writing the resolved path to the ref parameter returns it to the caller in the other
        // domain.
        dtmRootPath = _interactionManager.ResolveDtmUiFunctionRootPath(dtmRootPath, assemblyInfo);

        IDtmUiFunction uiFunction = _interactionManager.LoadDtmUiFunction(dtmRootPath, assemblyInfo, uiFunctionInfo);
        var nonModalUiFunction = uiFunction as IDtmUiFunctionNonModal;
        if (nonModalUiFunction != null)
            {
            if (uiFunction is IDtmUiFunctionModal)
                {
                return new DtmUiFunctionDualModeMarshaller(nonModalUiFunction);
                }

            return new DtmUiFunctionNonModalMarshaller(nonModalUiFunction);
            }

        if (uiFunction is IDtmUiFunctionModal)
            {
            return new DtmUiFunctionModalMarshaller((IDtmUiFunctionModal)uiFunction);
            }

        if (uiFunction is IDtmUiControlFunction)
            {
            return new DtmUiControlFunctionMarshaller((IDtmUiControlFunction)uiFunction);
            }

        return new DtmUiFunctionMarshaller(uiFunction);
        }
    #endregion

    #region Dtm
    public IDtmRemoteable CreateDtmMarshaller(ref string dtmRootPath, ParameterCarrier<DynamicClassReference> dtmRef)
        {
        if (dtmRef == null)
            {
            throw new ArgumentException("DynamicClassReference cannot be null", "dtmRef");
            }

        var dtmReference = dtmRef.Get();
        // The root path is resolved from the reference's assembly information, and LoadDtm
        // receives the resolved path.
        dtmRootPath = _interactionManager.ResolveRootPath(dtmRootPath, dtmReference.AssemblyInfo);
        return new DtmMarshaller(_interactionManager.LoadDtm(dtmRootPath, dtmReference));
        }
    #endregion

    #region DtmInfo
    public IDtmInfoBuilderRemoteable CreateDtmInfoBuilderMarshaller(ref string dtmRootPath, ParameterCarrier<DynamicClassReference> dtmInfoRef)
        {
        if (dtmInfoRef == null)
            {
            throw new ArgumentException("DynamicClassReference cannot be null", "dtmInfoRef");
            }

        var dtmInfoReference = dtmInfoRef.Get();
        dtmRootPath = _interactionManager.ResolveRootPath(dtmRootPath, dtmInfoReference.AssemblyInfo);
        return new DtmInfoBuilderMarshaller(_interactionManager.LoadDtmInfoBuilder(dtmRootPath, dtmInfoReference));
        }
    #endregion

    #region DtmStatic
    public IStaticFunctionRemoteable CreateStaticFunctionMarshaller(ref string dtmRootPath, ParameterCarrier<DynamicClassReference> staticFunctionRef)
        {
        if (staticFunctionRef == null)
            {
            throw new ArgumentException("DynamicClassReference cannot be null", "staticFunctionRef");
            }

        var staticFunctionReference = staticFunctionRef.Get();
        dtmRootPath = _interactionManager.ResolveRootPath(dtmRootPath, staticFunctionReference.AssemblyInfo);
        return new StaticFunctionMarshaller(_interactionManager.LoadStaticFunction(dtmRootPath, staticFunctionReference));
        }
    #endregion

    #region clientwindows
    /// <summary>
    /// Builds a Win32 child window in this domain around the control's visual and returns its
    /// handle. The host is keyed by the marshaller, so a second call for the same marshaller makes
    /// Dictionary.Add throw.
    /// </summary>
    public IntPtr CreateClientWindow(IDtmUiControlFunctionRemoteable dtmUiControlFunction)
        {
        if (dtmUiControlFunction == null)
            {
            throw new ArgumentException("Function cannot be null", "dtmUiControlFunction");
            }

        var visual = dtmUiControlFunction.CreateControl();

        // The source is created with WindowStyle 0. SetWindowLong then replaces the style with
        // WS_CHILD | WS_CLIPCHILDREN, and SetWindowPos with SWP_FRAMECHANGED makes Windows apply
        // the new style, while NOMOVE, NOSIZE and NOZORDER keep position, size and z-order
        // unchanged.
        var hwndSourceParameters = new HwndSourceParameters("TODO") { WindowStyle = 0 };
        var hwndSource = new HwndSource(hwndSourceParameters);
        IntPtr childWindowHandle = hwndSource.Handle;
        NativeMethods.SetWindowLong(childWindowHandle, GWL_STYLE, WS_CHILD | WS_CLIPCHILDREN);
        NativeMethods.SetWindowPos(
            childWindowHandle,
            IntPtr.Zero, // insert after
            0, 0, 0, 0,
            SWP_FRAMECHANGED | SWP_NOZORDER | SWP_NOMOVE | SWP_NOSIZE);
        // Manual sizing leaves the window size to the code that owns the handle rather than to the
        // content.
        hwndSource.SizeToContent = SizeToContent.Manual;

        var wpfHost = new WpfHost(hwndSource);
        wpfHost.SetContent(visual);
        _hosts.Add(dtmUiControlFunction, wpfHost);

        // The input site replaces the HwndSource's keyboard site, so that when tabbing runs past
        // the last control, WpfHost moves focus to the remote parent window.
        var inputSite = new InputSite(hwndSource);
        ((IKeyboardInputSink)hwndSource).KeyboardInputSite = inputSite;
        inputSite.TabbingFinished += wpfHost.MoveFocusToRemoteParentWindow;

        // WpfHost becomes the root visual, and its hook receives the window's messages.
        hwndSource.RootVisual = wpfHost;
        hwndSource.AddHook(wpfHost.WndHook);
        return childWindowHandle;
        }
    #endregion

    #region MarshalByRefObject
    /// <summary>
    /// A null lease lets this remoting object live until its domain is unloaded, so the manager's
    /// proxy does not expire between calls.
    /// </summary>
    public override object InitializeLifetimeService()
        {
        // Return null lifetime service to make this object live forever.
        return null;
        }
    #endregion

    #region new dtm host
    /// <summary>
    /// Disposes and forgets the host that CreateClientWindow registered for this marshaller; the
    /// indexer throws KeyNotFoundException for a marshaller with no host.
    /// </summary>
    public void Close(IDtmUiFunctionRemoteable marshaller)
        {
        var wpfHost = _hosts[marshaller];
        wpfHost.Dispose();
        _hosts.Remove(marshaller);
        }
    #endregion

    #region private types

    // The values are WpfHost instances, held as IDisposable so that this type loads where WPF is missing (Mono).
    private readonly Dictionary<IDtmUiFunctionRemoteable, IDisposable> _hosts = new Dictionary<IDtmUiFunctionRemoteable, IDisposable>();

    #endregion

    #region interaction manager

    /// <summary>
    /// Set by Initialize and used by every Create* method.
    /// </summary>
    private IInteractionManager _interactionManager;

    #endregion

    #region native methods
    // Window Long index
    public const int GWL_STYLE = -16; // Hex -10

    // Window Styles 
    public const uint WS_CHILD = 0x40000000;
    /// <summary>
    /// CreateClientWindow ORs WS_CHILD and WS_CLIPCHILDREN into the window style.
    /// </summary>
    public const uint WS_CLIPCHILDREN = 0x02000000;

    // SetWindowPos Flags 
    public const uint SWP_FRAMECHANGED = 0x0020;
    /// <summary>
    /// SetWindowPos flags are single bits, combined with OR.
    /// </summary>
    public const uint SWP_NOSIZE = 0x0001;
    public const uint SWP_NOMOVE = 0x0002;
    public const uint SWP_NOZORDER = 0x0004;
    public const uint SWP_NOACTIVATE = 0x0010;
    public const uint SWP_ASYNCWINDOWPOS = 0x4000;

    // Virtual Key codes
    public const int VK_SHIFT = 0x10;
    public const int VK_CONTROL = 0x11;
    public const int VK_MENU = 0x12;

    // Keyboard messages
    public const uint WM_KEYFIRST = 0x0100;
    /// <summary>
    /// WM_KEYFIRST and WM_KEYLAST bound the keyboard message range: a message m is a key message
    /// when WM_KEYFIRST &lt;= m &lt;= WM_KEYLAST.
    /// </summary>
    public const uint WM_KEYDOWN = 0x0100;
    public const uint WM_KEYUP = 0x0101;
    public const uint WM_CHAR = 0x0102;
    public const uint WM_DEADCHAR = 0x0103;
    public const uint WM_SYSKEYDOWN = 0x0104;
    public const uint WM_SYSKEYUP = 0x0105;
    public const uint WM_SYSCHAR = 0x0106;
    public const uint WM_SYSDEADCHAR = 0x0107;
    public const uint WM_KEYLAST = 0x0108;

    // IME (Input Method Editor) keyboard messages
    public const uint WM_IME_STARTCOMPOSITION = 0x010D;
    /// <summary>
    /// WM_IME_COMPOSITION shares its value with WM_IME_KEYLAST, which closes the IME key message
    /// range.
    /// </summary>
    public const uint WM_IME_ENDCOMPOSITION = 0x010E;
    public const uint WM_IME_COMPOSITION = 0x010F;
    public const uint WM_IME_KEYLAST = 0x010F;
    #endregion

    #region private methods

    /// <summary>
    /// This is required to be able to load assemblies which are skipped by the PNA configuration. Like the PDTM Infrastructure.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="args"></param>
    /// <returns></returns>
    private Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
        // Returns an already loaded assembly only on an exact full-name match; otherwise it
        // returns null, and the normal load failure follows.
        return AppDomain.CurrentDomain.GetAssemblies()
            .FirstOrDefault(a => a.GetName().FullName == args.Name);
        }
    #endregion
    }
}
