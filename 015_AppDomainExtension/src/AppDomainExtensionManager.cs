/*
 * Creates child application domains, each with an AppDomainObjectLoader created inside it, and
 * gives the host proxies for DTMs, info builders, static functions and UI functions loaded there.
 * Every Create*Proxy call picks a loader through GetObjectLoader according to the configured
 * AppDomainCreationMode, sends its arguments across in parameter carriers, and wraps the returned
 * marshaller in a proxy and then a lifetime wrapper. UI function proxies are remembered by Guid
 * together with their loader, so host windows, client windows and closing are routed back to the
 * same domain. Dispose first disposes the recorded loaders and then unloads the recorded domains.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Configuration;
using AppDomainExtension.Hosting;
using AppDomainExtension.LifetimeWrapper;
using AppDomainExtension.ObjectLoader;
using AppDomainExtension.Proxy;
using AppDomainExtension.Utility;
using Cynorix.ClrExtension;
using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Cynorix.FrameComponent.Utilities;
using Cynorix.InteractionManagement.Configuration;
using UiFunction = AppDomainExtension.Hosting.UiFunction;

namespace AppDomainExtension
{
/// <summary>
/// AppDomainExtensionManager is the facade that allows the hosting application to create app domains which host DTMs.
/// </summary>
public sealed partial class AppDomainExtensionManager :
    IObjectLoader,
    IDisposable
    {
    #region constructors

    /// <summary>
    ///   Creates an instance of the AppDomainExtensionManager
    /// </summary>
    /// <param name="localUiHost">The IUiHost interface the application hosting the DTMs</param>
    public AppDomainExtensionManager(IUiHost localUiHost)
        : this(localUiHost, ReadConfiguration())
        {
        }

    /// <summary>
    ///   Creates an instance of the AppDomainExtensionManager
    /// </summary>
    /// <param name="localUiHost">The IUiHost interface the application hosting the DTMs</param>
    /// <param name="configuration">The configuration for the AppDomainExtensionManager</param>
    [ExcludeFromCodeCoverage] // we can't run two different configurations in a unit test!
    public AppDomainExtensionManager(IUiHost localUiHost, AppDomainExtensionConfiguration configuration)
        {
        // The two-argument constructor leaves _interactionManagerConfiguration at its default
        // null, so CreateNewAppDomainAndLoader builds each domain's initial carrier from null.
        _configuration = configuration;
        _localUiHost = localUiHost;
        InitializeAppDomainExtensionManager();
        }
    #endregion

    #region public methods
    /// <summary>
    ///   Creates an instance of the AppDomainExtensionManager
    /// </summary>
    /// <param name="localUiHost">The IUiHost interface the application hosting the DTMs</param>
    /// <param name="appDomainExtensionConfiguration">The configuration for the AppDomainExtensionManager</param>
    /// <param name="interactionManagerConfiguration">The configuration handed to the interaction manager of each new app domain</param>
    [ExcludeFromCodeCoverage] // we can't run two different configurations in a unit test!
    public AppDomainExtensionManager(IUiHost localUiHost,
        AppDomainExtensionConfiguration appDomainExtensionConfiguration,
        InteractionManagerConfiguration interactionManagerConfiguration)
        {
        // Like the two-argument constructor, but also stores the configuration that
        // CreateNewAppDomainAndLoader hands to every domain it creates.
        _configuration = appDomainExtensionConfiguration;
        _interactionManagerConfiguration = interactionManagerConfiguration;
        _localUiHost = localUiHost;
        // Only hooks AssemblyResolve in this domain; no child domain exists until the first
        // Create*Proxy call reaches GetObjectLoader.
        InitializeAppDomainExtensionManager();
        }
    #endregion

    #region private methods
    /// <summary>
    /// Selects the loader for a request. With SharedAppDomain the first call creates one domain and
    /// every later call reuses it. With OneAppDomainPerFdtObject every call creates a new domain,
    /// so three DTM proxies mean three domains. With OneAppDomainPerDtm there is one domain per
    /// distinct root path string. Any other mode value throws NotImplementedException.
    /// </summary>
    private IAppDomainObjectLoader GetObjectLoader(string dtmRootPath)
        {
        switch (_configuration.AppDomainCreationMode)
            {
            case AppDomainCreationMode.SharedAppDomain:
                // The ?? assignment stores the first loader, so the second call returns it;
                // CreateNewAppDomainAndLoader has also added it to _objectLoaders.
                return _sharedAppDomainObjectLoader ?? (_sharedAppDomainObjectLoader = CreateNewAppDomainAndLoader());

            case AppDomainCreationMode.OneAppDomainPerFdtObject:
                return CreateNewAppDomainAndLoader();

            case AppDomainCreationMode.OneAppDomainPerDtm:
                // The key is the root path as the caller passed it, before the loader resolves it
                // and writes the resolved path back through ref.
                return FindObjectLoaderOrCreateNew(dtmRootPath);

            default:
                throw new NotImplementedException();
            }
        }

    /// <summary>
    /// The dictionary uses the default string comparer, which is ordinal and case-sensitive, so
    /// "C:\Dtm" and "c:\dtm" get two separate domains. On a miss a domain is created and recorded,
    /// so later calls with the same string reuse it.
    /// </summary>
    private IAppDomainObjectLoader FindObjectLoaderOrCreateNew(string dtmRootPath)
        {
        IAppDomainObjectLoader objectLoader;
        if (_dtmRootPathObjectLoaderMap.TryGetValue(dtmRootPath, out objectLoader))
            {
            return objectLoader;
            }

        objectLoader = CreateNewAppDomainAndLoader();
        _dtmRootPathObjectLoaderMap.Add(dtmRootPath, objectLoader);
        return objectLoader;
        }

    /// <summary>
    /// Creates the domain and instantiates AppDomainObjectLoader inside it by assembly and type
    /// name; because the loader derives from MarshalByRefObject, a transparent proxy comes back.
    /// The domain is recorded before the loader is created, so Dispose still unloads it if
    /// CreateInstanceAndUnwrap or Initialize throws. The loader is recorded only after Initialize
    /// returns.
    /// </summary>
    private IAppDomainObjectLoader CreateNewAppDomainAndLoader()
        {
        // create a new app domain
        var appDomain = AppDomain.CreateDomain("AppDomainExtensionManager");

        IAppDomainObjectLoader objectLoader;
        lock (_objectLoaders)
            {
            _appDomains.Add(appDomain);
            }

        // create managed bridge in seperate appdomain
        objectLoader = (IAppDomainObjectLoader)appDomain.CreateInstanceAndUnwrap(
            typeof(AppDomainObjectLoader).Assembly.FullName,
            typeof(AppDomainObjectLoader).FullName);

        // give the new appdomain an initial interaction manager configuration
        objectLoader.Initialize(ParameterCarrierFactory.Create(_interactionManagerConfiguration));

        lock (_objectLoaders)
            {
            _objectLoaders.Add(objectLoader);
            }

        return objectLoader;
        }

    /// <summary>
    ///   Dispose all managed resources
    /// </summary>
    public void Dispose()
        {
        // Loaders are disposed before their domains are unloaded, because each Dispose is a call
        // into the loader's domain, and calls into an unloaded domain fail.
        CleanupObjectLoaders();
        UnloadAppDomains();
        }
    #endregion

    #region initialisation and cleanup
    /// <summary>
    /// Reads the configuration file that sits next to this assembly. A missing file, or any
    /// exception while reading or deserializing it, yields a default
    /// AppDomainExtensionConfiguration instead of failing construction.
    /// </summary>
    private static AppDomainExtensionConfiguration ReadConfiguration()
        {
        try
            {
            var configPath = GetConfigPath();
            if (File.Exists(configPath))
                {
                return DataContractHelper.Deserialize<AppDomainExtensionConfiguration>(File.ReadAllText(configPath));
                }
            }
        catch (Exception)
            {
            }

        return new AppDomainExtensionConfiguration();
        }

    /// <summary>
    /// Builds the file name from the assembly's simple name plus ".config" in the assembly's
    /// directory, e.g. assembly Foo at C:\bin\Foo.dll gives C:\bin\Foo.config. When
    /// GetDirectoryName returns null, the bare file name is returned and File.Exists resolves it
    /// against the current directory.
    /// </summary>
    private static string GetConfigPath()
        {
        var myAssembly = Assembly.GetExecutingAssembly();

        var configurationFilename = myAssembly.GetName().Name + ".config";
        var configurationDirectory = Path.GetDirectoryName(myAssembly.Location);
        if (configurationDirectory != null)
            {
            configurationFilename = Path.Combine(configurationDirectory, configurationFilename);
            }
        return configurationFilename;
        }

    /// <summary>
    /// Copies and clears the list under the lock and disposes outside it, so the remote Dispose
    /// calls do not run while the lock is held.
    /// </summary>
    private void CleanupObjectLoaders()
        {
        if (null != _sharedAppDomainObjectLoader)
            {
            _sharedAppDomainObjectLoader.Dispose();
            _sharedAppDomainObjectLoader = null;
            }

        List<IAppDomainObjectLoader> objectLoaders;
        lock (_loadersLock)
            {
            objectLoaders = new List<IAppDomainObjectLoader>(_objectLoaders);
            _objectLoaders.Clear();
            }

        foreach (var objectLoader in objectLoaders)
            {
            objectLoader.Dispose();
            }
        }

    /// <summary>
    /// Uses the same copy-then-clear pattern as CleanupObjectLoaders. AppDomain.Unload blocks while
    /// the domain's threads are stopped and throws CannotUnloadAppDomainException if the domain
    /// cannot be unloaded.
    /// </summary>
    private void UnloadAppDomains()
        {
        List<AppDomain> appDomains;

        lock (_loadersLock)
            {
            appDomains = new List<AppDomain>(_appDomains);
            _appDomains.Clear();
            }

        foreach (var appDomain in appDomains)
            {
            AppDomain.Unload(appDomain);
            }
        }

    private void InitializeAppDomainExtensionManager()
        {
        AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainOnAssemblyResolve;
        }

    /// <summary>
    /// Resolves a request only by an exact full-name match with an already loaded assembly, so
    /// name, version, culture and public key token must all agree. Returning null lets the runtime
    /// report the load failure as usual.
    /// </summary>
    private Assembly CurrentDomainOnAssemblyResolve(object sender, ResolveEventArgs args)
        {
        return AppDomain.CurrentDomain.GetAssemblies()
            .FirstOrDefault(a => a.GetName().FullName == args.Name);
        }
    #endregion

    #region IAppDomainManager
    /// <summary>
    /// The root path travels by ref: the loader replaces it with the path the interaction manager
    /// resolved, and the caller sees that value after the call.
    /// </summary>
    public IDtm CreateDtmProxy(ref string dtmRootPath, DynamicClassReference dtmRef)
        {
        var refInCarrier = ParameterCarrierFactory.Create(dtmRef);
        var dtm = GetObjectLoader(dtmRootPath).CreateDtmMarshaller(ref dtmRootPath, refInCarrier);
        return new DtmLifetimeWrapper(new DtmProxy(dtm));
        }

    public IDtmInfoBuilder CreateDtmInfoBuilderProxy(ref string dtmRootPath, DynamicClassReference dtmInfoRef)
        {
        var refInCarrier = ParameterCarrierFactory.Create(dtmInfoRef);
        return new DtmInfoBuilderLifetimeWrapper(
            new DtmInfoBuilderProxy(GetObjectLoader(dtmRootPath)
                .CreateDtmInfoBuilderMarshaller(ref dtmRootPath, refInCarrier)));
        }

    /// <summary>
    /// Classifies the remote marshaller by the remoteable interfaces it implements, in the same
    /// order the loader used to pick the marshaller class: non-modal (dual mode if also modal),
    /// then modal, then control, then the plain proxy. Non-modal must be tested first, because a
    /// dual mode marshaller is also modal.
    /// </summary>
    public IDtmUiFunction CreateDtmUiFunctionProxy(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
        {
        var assemblyInfoCarrier = ParameterCarrierFactory.Create(assemblyInfo);
        var uiFunctionInfoCarrier = ParameterCarrierFactory.Create(uiFunctionInfo);

        var objectLoader = GetObjectLoader(dtmRootPath);
        var uiFunctionMarshaller = objectLoader.CreateDtmUiFunctionMarshaller(ref dtmRootPath, assemblyInfoCarrier, uiFunctionInfoCarrier);
        DtmUiFunctionProxy uiFunction;
        DtmUiFunctionLifetimeWrapper lifetimeWrapper;

        var nonModalUiFunctionMarshaller = uiFunctionMarshaller as IDtmUiFunctionNonModalRemoteable;
        if (nonModalUiFunctionMarshaller != null)
            {
            if (uiFunctionMarshaller is IDtmUiFunctionModalRemoteable)
                {
                // dual mode function...
                uiFunction = new DtmUiFunctionDualModeProxy(nonModalUiFunctionMarshaller);
                lifetimeWrapper = new DtmUiFunctionDualModeLifetimeWrapper(uiFunction as DtmUiFunctionDualModeProxy);
                }
            else
                {
                // just a non modal function
                uiFunction = new DtmUiFunctionNonModalProxy(nonModalUiFunctionMarshaller);
                lifetimeWrapper = new DtmUiFunctionNonModalLifetimeWrapper(uiFunction as DtmUiFunctionNonModalProxy);
                }
            }
        else if (uiFunctionMarshaller is IDtmUiFunctionModalRemoteable)
            {
            // modal only function...
            uiFunction = new DtmUiFunctionModalProxy((IDtmUiFunctionModalRemoteable)uiFunctionMarshaller);
            lifetimeWrapper = new DtmUiFunctionModalLifetimeWrapper(uiFunction as DtmUiFunctionModalProxy);
            }
        else if (uiFunctionMarshaller is IDtmUiControlFunctionRemoteable)
            {
            // control function
            uiFunction = new DtmUiControlFunctionProxy((IDtmUiControlFunctionRemoteable)uiFunctionMarshaller);
            lifetimeWrapper = new DtmUiControlFunctionLifetimeWrapper(uiFunction as DtmUiControlFunctionProxy);
            }
        else
            {
            // string, base or no rgi ui...
            uiFunction = new DtmUiFunctionProxy(uiFunctionMarshaller);
            lifetimeWrapper = new DtmUiFunctionLifetimeWrapper(uiFunction);
            }

        // The proxy Id maps back to the loader that created the marshaller; Dictionary.Add throws
        // if the same Id is added twice. CreateHostWindow, CreateClientWindow and
        // DtmUiFunctionDisposed all look loaders up through this map.
        lifetimeWrapper.Disposed += DtmUiFunctionDisposed;
        _uiFunctionObjectLoaderMap.Add(uiFunction.Id, objectLoader);
        return lifetimeWrapper;
        }

    /// <summary>
    /// Runs when a lifetime wrapper reports disposal. It unsubscribes itself and, for control
    /// functions only, asks the owning loader to dispose the WPF host it holds for that marshaller;
    /// other UI function kinds are left alone here.
    /// </summary>
    private void DtmUiFunctionDisposed(object sender, EventArgs eventArgs)
        {
        // Every lifetime wrapper created in CreateDtmUiFunctionProxy is held as a
        // DtmUiFunctionLifetimeWrapper, so this cast holds for the wrappers this class subscribed
        // to.
        var lifetimeWrapper = (DtmUiFunctionLifetimeWrapper)sender;
        lifetimeWrapper.Disposed -= DtmUiFunctionDisposed;
        var proxy = lifetimeWrapper.Proxy;
        var marshaller = proxy.WrappedMarshaller as IDtmUiControlFunctionRemoteable;

        if (marshaller != null)
            {
            _uiFunctionObjectLoaderMap[proxy.Id].Close(marshaller);
            }
        }

    public IStaticFunction CreateStaticFunctionProxy(ref string dtmRootPath, DynamicClassReference staticFunctionRef)
        {
        var refInCarrier = ParameterCarrierFactory.Create(staticFunctionRef);
        return new StaticFunctionLifetimeWrapper(new StaticFunctionProxy(GetObjectLoader(dtmRootPath).CreateStaticFunctionMarshaller(ref dtmRootPath, refInCarrier)));
        }

    /// <summary>
    /// Accepts only UI functions whose lifetime wrapper and proxy this instance created, checked
    /// through the Guid map; anything else throws ArgumentException. The new UiFunction is kept in
    /// _localUiFunctions, and its Id is the reference the host later passes to ShowHostWindow,
    /// RequestFocus and CloseDtmUserInterface.
    /// </summary>
    public HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, HostWindowCloseRequest closeRequestHandler, IDtmUiFunction dtmUiFunction, IUiStatusFacade uiStatus)
        {
        var lifetimeWrapper = dtmUiFunction as DtmUiFunctionLifetimeWrapper;
        var dtmUiFunctionProxy = lifetimeWrapper == null ? null : lifetimeWrapper.Proxy;
        if (dtmUiFunctionProxy == null || !_uiFunctionObjectLoaderMap.ContainsKey(dtmUiFunctionProxy.Id))
            {
            throw new ArgumentException("DTM UI Function proxy was not created by this AppDomainExtensionManager", "dtmUiFunction");
            }

        var uiFunction = new UiFunction(_uiFunctionObjectLoaderMap[dtmUiFunctionProxy.Id], _localUiHost, dtmUiFunctionProxy);
        uiFunction.Create(hostWindowConfiguration, closeRequestHandler, uiStatus);

        _localUiFunctions.Add(uiFunction);
        return uiFunction.Id;
        }

    public void ShowHostWindow(HostWindowReference hostWindowReference)
        {
        // Lookups compare only the Reference value and scan the list linearly; an unknown
        // reference throws ArgumentException.
        var uiFunction = _localUiFunctions.FirstOrDefault(it => it.Id.Reference == hostWindowReference.Reference);
        if (uiFunction == null) throw new ArgumentException("hostWindowReference");

        uiFunction.Show();
        }

    /// <summary>
    /// Same lookup as ShowHostWindow, but it returns the handle from Show instead of discarding it.
    /// </summary>
    public IntPtr ShowHostWindowEx(HostWindowReference hostWindowReference)
        {
        var uiFunction = _localUiFunctions.FirstOrDefault(it => it.Id.Reference == hostWindowReference.Reference);
        if (uiFunction == null) throw new ArgumentException("hostWindowReference");
        return uiFunction.Show();

        }

    /// <summary>
    /// Accepts only control function lifetime wrappers. The control is built in the loader's
    /// domain, which keeps the WPF host, and only the window handle comes back across the boundary.
    /// </summary>
    public IntPtr CreateClientWindow(IDtmUiControlFunction dtmUiControlFunction)
        {
        var lifetimeWrapper = dtmUiControlFunction as DtmUiControlFunctionLifetimeWrapper;
        var dtmUiControlFunctionProxy = lifetimeWrapper == null ? null : lifetimeWrapper.Proxy;
        if (dtmUiControlFunctionProxy == null)
            {
            throw new ApplicationException("The UI Function should be a proxy here.");
            }

        var marshaller = (IDtmUiControlFunctionRemoteable)dtmUiControlFunctionProxy.WrappedMarshaller;
        // The indexer throws KeyNotFoundException for a proxy Id that CreateDtmUiFunctionProxy did
        // not register.
        return _uiFunctionObjectLoaderMap[dtmUiControlFunctionProxy.Id].CreateClientWindow(marshaller);
        }

    public void CloseDtmUserInterface(HostWindowReference hostWindowReference)
        {
        var uiFunction = _localUiFunctions.FirstOrDefault(it => it.Id.Reference == hostWindowReference.Reference);
        if (uiFunction == null) throw new ArgumentException("hostWindowReference");

        // The entry is removed before Close runs, so the reference is no longer valid afterwards
        // even if Close throws.
        _localUiFunctions.Remove(uiFunction);
        uiFunction.Close();
        }

    public void RequestFocus(HostWindowReference hostWindowReference)
        {
        var uiFunction = _localUiFunctions.FirstOrDefault(it => it.Id.Reference == hostWindowReference.Reference);
        if (uiFunction == null) throw new ArgumentException("hostWindowReference");

        uiFunction.Window.RequestFocus();
        }

    /// <summary>
    /// Calls into the app domains run on the calling thread, so the DTMs and their user interfaces
    /// see the UI culture of that thread.
    /// </summary>
    public void ChangeCulture(CultureInfo culture)
        {
        Thread.CurrentThread.CurrentUICulture = culture;
        }
    #endregion

        #region fields
    private IAppDomainObjectLoader _sharedAppDomainObjectLoader; // non-null with AppDomainCreationMode.SharedAppDomain

    /// <summary>
    /// Every domain this instance created; UnloadAppDomains empties it.
    /// </summary>
    private readonly List<AppDomain> _appDomains = new List<AppDomain>();
    /// <summary>
    /// Every loader that was initialized, including the shared one; CleanupObjectLoaders empties
    /// it.
    /// </summary>
    private readonly List<IAppDomainObjectLoader> _objectLoaders = new List<IAppDomainObjectLoader>();
    private readonly object _loadersLock = new object();
    private readonly AppDomainExtensionConfiguration _configuration;
    private readonly InteractionManagerConfiguration _interactionManagerConfiguration;
    private readonly IUiHost _localUiHost;

    /// <summary>
    /// Manages which appdomains are hosting which dtm's. This is only used when the app domain policy is OneAppDomainPerDtm
    /// On create functions the dtm root path is checked if the dtm is already loaded. When it is loaded the already created dtm root gets used.
    /// </summary>
    private readonly Dictionary<string, IAppDomainObjectLoader> _dtmRootPathObjectLoaderMap = new Dictionary<string, IAppDomainObjectLoader>();

    /// <summary>
    /// Maps a UI function proxy Id to the loader in whose domain its marshaller lives;
    /// CreateDtmUiFunctionProxy adds the entries.
    /// </summary>
    private readonly Dictionary<Guid, IAppDomainObjectLoader> _uiFunctionObjectLoaderMap = new Dictionary<Guid, IAppDomainObjectLoader>();

    /// <summary>
    /// Host windows made by CreateHostWindow; CloseDtmUserInterface removes them.
    /// </summary>
    private readonly List<UiFunction> _localUiFunctions = new List<UiFunction>();

    #endregion
    }
}
