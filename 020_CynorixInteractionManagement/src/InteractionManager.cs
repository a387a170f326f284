/*
 * Loads DTM, DTM info builder, static function and DTM UI function classes from assembly files and
 * returns them wrapped in interactor proxies. Each load resolves a base folder, which is either a
 * rooted dtmRootPath or the common program files FDT\DTMs folder picked by the DTM's platform. It
 * then builds the .dll path, creates the class by reflection and binds the proxy to a new
 * InfrastructureService. All proxies share this manager's logging service and id generator. The
 * job handler is either one shared instance or a new one per object, as the configuration says. A
 * proxy gets the UI thread id only if Initialize(true) ran before it was loaded.
 */
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt.Deployment;
using Cynorix.InteractionManagement.Configuration;
using Cynorix.InteractionManagement.Interactors;
using Cynorix.InteractionManagement.InvocationThreads;
using Cynorix.InteractionManagement.Logging;
using Cynorix.InteractionManagement.Utilities;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;

namespace Cynorix.InteractionManagement
{
    /// <summary>
    ///    The InteractionManager is a factory for interactors, at creation type of DTM and DTM UI can be specified. For
    ///    each DTM object being created a new thread handles the method calls to the object.
    /// </summary>
    /// <remarks>
    /// When using the InteractionManager to create DTM proxies, the InteractionManager object can be disposed if it is
    /// not used to create further DTM proxies, because the proxies have separated threads, so they will work independent.
    /// The InteractionManager can even be disposed if the created proxies are still in use.
    ///
    /// If SharedThread is specified by the configuration, Dispose may only be called at the very end of the application,
    /// because then it will disable function calls to the DTM and DTM UI. Calling methods will throw a exception, but
    /// some more issues may be possible.
    /// </remarks>
    public sealed class InteractionManager : IDisposable, IInteractionManager
    {
        /// <summary>
        /// This subfolder is probed as a second location for DTM UI assemblies when the file is not
        /// found directly under the resolved path.
        /// </summary>
        private const string UserInterfacesFolderName = "UserInterfaces";

        /// <summary>
        /// One generator is passed to every InfrastructureService this manager builds, so
        /// interactor ids of all loaded proxies come from a single sequence.
        /// </summary>
        private InteractionIdGenerator _interactionIdGenerator;
        private ILoggingService _loggingService;

        /// <summary>
        /// This watchdog is handed to every job handler created here. Dispose releases it last.
        /// </summary>
        private InvokeJobHandlerWatchdog _jobHandlerWatchdog;
        /// <summary>
        /// Set only in the SharedThread configuration. Dispose clears it, after which
        /// CreateJobHandler throws for any further load in that configuration.
        /// </summary>
        private InvokeJobHandler _globalJobHandler;

        private InteractionManagerConfiguration _configuration;

        /// <summary>
        /// Stays null until Initialize(true) runs. The value is copied into each infrastructure at
        /// load time, so proxies loaded earlier keep null.
        /// </summary>
        private int? _uiThreadId;

        /// <summary>
        /// Reads the configuration file through LoadConfiguration and falls back to default
        /// settings when the file is missing or unreadable.
        /// </summary>
        public InteractionManager()
            : this(LoadConfiguration())
        {
        }

        public InteractionManager(InteractionManagerConfiguration configuration)
        {
            _configuration = configuration;

            _interactionIdGenerator = new InteractionIdGenerator();

            _loggingService = new LoggingService(_configuration);
            _jobHandlerWatchdog = new InvokeJobHandlerWatchdog();

            // In SharedThread mode one job handler is built up front and handed to every proxy. In
            // OneThreadPerDtmObject mode, CreateJobHandler makes a new handler for each load
            // instead.
            if (_configuration.InvocationThreadConfiguration == InvocationThreadConfiguration.SharedThread)
            {
                _globalJobHandler = new InvokeJobHandler(_jobHandlerWatchdog, false);
            }
        }

        /// <summary>
        /// Releases the shared job handler, then logging, then the watchdog. Each field is nulled,
        /// so a second call does nothing. Handlers created per object are not disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_globalJobHandler != null)
            {
                _globalJobHandler.Dispose();
                _globalJobHandler = null;
            }

            if (_loggingService != null)
            {
                _loggingService.Dispose();
                _loggingService = null;
            }

            if (_jobHandlerWatchdog != null)
            {
                _jobHandlerWatchdog.Dispose();
                _jobHandlerWatchdog = null;
            }
        }

        /// <summary>
        /// Call this on the UI thread with true. Passing false leaves any earlier recorded id
        /// unchanged.
        /// </summary>
        public void Initialize(bool uiThread)
        {
            if (uiThread)
            {
                _uiThreadId = Thread.CurrentThread.ManagedThreadId;
            }
        }

        /// <summary>
        /// The loaders share one pattern: resolve the assembly path, create the class by
        /// reflection, wrap it in an interactor, and log when logging is enabled.
        /// </summary>
        IDtm IInteractionManager.LoadDtm(string dtmRootPath, DynamicClassReference dtmRef)
        {
            if (dtmRef == null)
            {
                throw new ArgumentNullException("dtmRef");
            }

            // GetPathRoot picks the base folder. GetAssemblyPath appends the file name and throws
            // FileNotFoundException when the file does not exist.
            string assemblyPath = GetAssemblyPath(GetPathRoot(dtmRootPath, dtmRef.AssemblyInfo), dtmRef.AssemblyInfo);
            IDtm dtm = CreateFdtObject<IDtm>(assemblyPath, dtmRef.ClassName);
            // Null means the assembly has no type with that name or the type does not implement
            // IDtm.
            if (dtm == null)
            {
                throw new InvalidOperationException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, InteractionManagerResource.InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo, assemblyPath, dtmRef.ClassName));
            }

            // Each load takes a job handler through CreateJobHandler, which increments that
            // handler's reference counter once for this proxy.
            IInvokeJobHandler jobHandler = CreateJobHandler();
            var infrastructure = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);
            // The object is wrapped in an interactor built for the IDtm interface. Callers receive
            // this proxy, never the raw object.
            var proxy = (IDtm)InteractorFactory.CreateInteractor(dtm, typeof(IDtm), infrastructure, null);

            if (_loggingService.IsLoggingEnabled)
            {
                // The cast to InteractorBase reads the id assigned to the new proxy, so the log
                // entry can be matched with later interactions.
                _loggingService.LogLoadDtm(((InteractorBase)proxy).InteractorId, dtmRef.AssemblyInfo.Name, dtmRef.ClassName);
            }

            return proxy;
        }

        /// <summary>
        /// Same steps as LoadDtm but for IDtmInfoBuilder. A failed creation reuses the DTM error
        /// message resource.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:DisposeObjectsBeforeLosingScope")]
        IDtmInfoBuilder IInteractionManager.LoadDtmInfoBuilder(string dtmRootPath, DynamicClassReference dtmInfoRef)
        {
            if (dtmInfoRef == null)
            {
                throw new ArgumentNullException("dtmInfoRef");
            }

            string assemblyPath = GetAssemblyPath(GetPathRoot(dtmRootPath, dtmInfoRef.AssemblyInfo), dtmInfoRef.AssemblyInfo);
            IDtmInfoBuilder dtmInfoBuilder = CreateFdtObject<IDtmInfoBuilder>(assemblyPath, dtmInfoRef.ClassName);
            if (dtmInfoBuilder == null)
            {
                throw new InvalidOperationException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, InteractionManagerResource.InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo, assemblyPath, dtmInfoRef.ClassName));
            }

            IInvokeJobHandler jobHandler = CreateJobHandler();
            var infrastructure = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);
            IDtmInfoBuilder proxy = (IDtmInfoBuilder)InteractorFactory.CreateInteractor(dtmInfoBuilder, typeof(IDtmInfoBuilder), infrastructure, null);

            if (_loggingService.IsLoggingEnabled)
            {
                _loggingService.LogLoadDtmInformation(((InteractorBase)proxy).InteractorId, dtmInfoRef.AssemblyInfo.Name, dtmInfoRef.ClassName);
            }

            return proxy;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:DisposeObjectsBeforeLosingScope")]
        IDtmUiFunction IInteractionManager.LoadDtmUiFunction(string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
        {
            // UI functions are found through GetDtmUiAssemblyPath, which also probes the
            // UserInterfaces subfolder, and their class name comes from the UiFunctionInfo.
            if (assemblyInfo == null)
            {
                throw new ArgumentNullException("assemblyInfo");
            }
            if (uiFunctionInfo == null)
            {
                throw new ArgumentNullException("uiFunctionInfo");
            }

            string pathRoot;
            if (!string.IsNullOrEmpty(dtmRootPath) && Path.IsPathRooted(dtmRootPath))
            {
                pathRoot = dtmRootPath;
            }
            else
            {
                pathRoot = GetPathRoot(dtmRootPath, assemblyInfo);
            }

            // Returns an empty string rather than throwing when neither probed location holds the
            // file.
            string assemblyPath = GetDtmUiAssemblyPath(pathRoot, assemblyInfo);
            // Throws NotSupportedException for any UiFunctionInfo type other than the control, app
            // and command variants.
            string className = GetClassName(uiFunctionInfo);
            IDtmUiFunction dtmUiFunction = CreateFdtObject<IDtmUiFunction>(assemblyPath, className);
            if (dtmUiFunction == null)
            {
                throw new InvalidOperationException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    InteractionManagerResource.InvalidOperationExceptionDtmUiCouldNotBeLoadedBasedOnSpecifiedInfo,
                    assemblyPath,
                    className));
            }

            IInvokeJobHandler jobHandler = CreateJobHandler();
            var infrastructure = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);

            // The interactor type depends on which UI interfaces the object implements. Unlike the
            // other loaders, this path writes no load log entry.
            return CreateDtmUiFunctionInteractor(dtmUiFunction, infrastructure);
        }

        /// <summary>
        /// Same steps as LoadDtm but for IStaticFunction, with its own log entry.
        /// </summary>
        IStaticFunction IInteractionManager.LoadStaticFunction(string dtmRootPath, DynamicClassReference staticFunctionRef)
        {
            if (staticFunctionRef == null)
            {
                throw new ArgumentNullException("staticFunctionRef");
            }

            string assemblyPath = GetAssemblyPath(GetPathRoot(dtmRootPath, staticFunctionRef.AssemblyInfo), staticFunctionRef.AssemblyInfo);
            IStaticFunction staticFunction = CreateFdtObject<IStaticFunction>(assemblyPath, staticFunctionRef.ClassName);
            if (staticFunction == null)
            {
                throw new InvalidOperationException(
                    string.Format(System.Globalization.CultureInfo.InvariantCulture, InteractionManagerResource.InvalidOperationExceptionDtmCouldNotBeLoadedBasedOnSpecifiedInfo, assemblyPath, staticFunctionRef.ClassName));
            }

            IInvokeJobHandler jobHandler = CreateJobHandler();
            var infrastructure = new InfrastructureService(_loggingService, _interactionIdGenerator, jobHandler, _uiThreadId);
            var proxy = (IStaticFunction)InteractorFactory.CreateInteractor(staticFunction, typeof(IStaticFunction), infrastructure, null);

            if (_loggingService.IsLoggingEnabled)
            {
                _loggingService.LogLoadStaticFunction(((InteractorBase)proxy).InteractorId, staticFunctionRef.AssemblyInfo.Name, staticFunctionRef.ClassName);
            }

            return proxy;
        }

        /// <summary>
        /// Returns the folder that holds the DTM assembly. It throws FileNotFoundException through
        /// GetAssemblyPath when the file is missing.
        /// </summary>
        public string ResolveRootPath(string dtmRootPath, AssemblyInfo assemblyInfo)
        {
            string assemblyPath = GetAssemblyPath(GetPathRoot(dtmRootPath, assemblyInfo), assemblyInfo);
            return Path.GetDirectoryName(assemblyPath);
        }

        /// <summary>
        /// Turns the empty string that GetDtmUiAssemblyPath reports for a missing file into
        /// FileNotFoundException, so callers get the same exception kind as from ResolveRootPath.
        /// </summary>
        public string ResolveDtmUiFunctionRootPath(string dtmRootPath, AssemblyInfo assemblyInfo)
        {
            if (assemblyInfo == null)
            {
                throw new ArgumentNullException("assemblyInfo");
            }

            var assemblyPath = GetDtmUiAssemblyPath(
                GetPathRoot(dtmRootPath, assemblyInfo), assemblyInfo);

            if (string.IsNullOrEmpty(assemblyPath))
            {
                throw new FileNotFoundException(
                    "DTM UI assembly file could not be found.");
            }

            return Path.GetDirectoryName(assemblyPath);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2001:AvoidCallingProblematicMethods")]
        private static TInterface CreateFdtObject<TInterface>(string filePath, string fullClassName) where TInterface : class
        {
            // CreateInstance returns null when no type has that full name, and the as cast yields
            // null when the type lacks TInterface. Callers turn either null into
            // InvalidOperationException. Errors from loading or from the constructor propagate.
            return Assembly.LoadFrom(filePath).CreateInstance(fullClassName) as TInterface;
        }

        /// <summary>
        /// Example: pathRoot C:\R, Path null and Name Dtm.Core give C:\R\Dtm.Core.dll, because the
        /// extension .Core is not .dll. If that file does not exist, the method throws.
        /// </summary>
        internal static string GetAssemblyPath(string pathRoot, AssemblyInfo assemblyInfo)
        {
            string localPath = FixFileExtension(
                GetLocalPathFromAssembly(pathRoot, assemblyInfo), assemblyInfo.Name);
            if (!File.Exists(localPath))
            {
                var builder = new StringBuilder();
                builder.AppendLine("DTM assembly file not found:");
                builder.AppendLine(localPath);
                throw new FileNotFoundException(builder.ToString(), localPath);
            }

            return localPath;
        }

        /// <summary>
        /// Probes localPath\Name(.dll) first, then localPath\UserInterfaces\Name(.dll). It returns
        /// the first file that exists, or an empty string.
        /// </summary>
        internal static string GetDtmUiAssemblyPath(string pathRoot, AssemblyInfo assemblyInfo)
        {
            string localPath = GetLocalPathFromAssembly(pathRoot, assemblyInfo);

            var dtmUiPath = FixFileExtension(localPath, assemblyInfo.Name);
            if (File.Exists(dtmUiPath))
            {
                return dtmUiPath;
            }

            // Skips the second probe when the path already ends in UserInterfaces, so it never
            // looks in UserInterfaces\UserInterfaces.
            if (localPath.EndsWith(UserInterfacesFolderName))
            {
                return string.Empty;
            }

            localPath = Path.Combine(localPath, UserInterfacesFolderName);
            var userInterfacePath = FixFileExtension(localPath, assemblyInfo.Name);
            if (!File.Exists(userInterfacePath))
            {
                return string.Empty;
            }

            return userInterfacePath;
        }

        /// <summary>
        /// A null Path yields the root itself. A relative Path is combined with the root, for
        /// example Vendor\Bin under C:\R gives C:\R\Vendor\Bin. An absolute file URI yields its
        /// local path unchanged.
        /// </summary>
        private static string GetLocalPathFromAssembly(string pathRoot, AssemblyInfo assemblyInfo)
        {
            if (assemblyInfo.Path == null)
            {
                return pathRoot;
            }

            Uri uri = assemblyInfo.Path;
            // Absolute URIs of any scheme other than file cannot be loaded from disk, so they are
            // rejected.
            if (uri.IsAbsoluteUri && !uri.IsFile)
            {
                throw new InteractionManagerException(InteractionManagerResource.InteractionManagerExceptionAssemblyUriIsNotFileType);
            }

            // A relative Path needs a root to resolve against.
            if (!uri.IsAbsoluteUri && string.IsNullOrEmpty(pathRoot))
            {
                throw new ArgumentException(InteractionManagerResource.AssemblyInfoContainsRelativePathWithoutRoot, "pathRoot");
            }

            if (!uri.IsAbsoluteUri)
            {
                return Path.Combine(pathRoot, uri.OriginalString);
            }

            return uri.LocalPath;
        }

        /// <summary>
        /// A rooted dtmRootPath is returned unchanged, and the platform is not checked in that
        /// case. Otherwise the base is CommonProgramFiles\FDT\DTMs, and any relative dtmRootPath is
        /// appended.
        /// </summary>
        private static string GetPathRoot(string dtmRootPath, AssemblyInfo assemblyInfo)
        {
            if (!string.IsNullOrEmpty(dtmRootPath) && Path.IsPathRooted(dtmRootPath))
            {
                return dtmRootPath;
            }

            bool targetPlatformx64 = assemblyInfo.SupportedTargetPlatform == TargetPlatform.x64;

            // An x64-only DTM cannot be resolved from a process that is not 64-bit.
            if (targetPlatformx64 && !SystemHelper.Is64BitProcess)
            {
                throw new InteractionManagerException(
                    "Cannot evaluate the DTM Path because the dtm is 64bit only, " +
                    "but this is not a 64 bit process.");
            }

            string dtmFolder;
            if (targetPlatformx64)
            {
                dtmFolder = SystemHelper.GetFolderPath(SystemHelper.SpecialFolder.CommonProgramFiles);
            }
            else
            {
                // Non-x64 DTMs on a 64-bit OS use the x86 common files folder. Example: an x86 DTM
                // with root Vendor\Dtm on a 64-bit OS gives
                // CommonProgramFilesX86\FDT\DTMs\Vendor\Dtm.
                dtmFolder = SystemHelper.GetFolderPath(
                    SystemHelper.Is64BitOs
                    ? SystemHelper.SpecialFolder.CommonProgramFilesX86
                    : SystemHelper.SpecialFolder.CommonProgramFiles);
            }

            dtmFolder = Path.Combine(dtmFolder, "FDT\\DTMs");

            string pathRoot = dtmFolder;
            if (!string.IsNullOrEmpty(dtmRootPath))
            {
                pathRoot = Path.Combine(pathRoot, dtmRootPath);
            }

            return pathRoot;
        }

        /// <summary>
        /// Appends .dll unless the name already ends with it, ignoring case. Foo.DLL stays as it
        /// is, Foo becomes Foo.dll, and Foo.Bar becomes Foo.Bar.dll.
        /// </summary>
        private static string FixFileExtension(
            string localPath, string assemblyName)
        {
            var assemblyPath = Path.Combine(localPath, assemblyName);

            if (string.Compare(
                      Path.GetExtension(assemblyPath),
                      ".dll",
                      StringComparison.OrdinalIgnoreCase) != 0)
            {
                assemblyPath += ".dll";
            }

            return assemblyPath;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:DisposeObjectsBeforeLosingScope",
            Justification = "We will dispose the interactors out side this method.")]
        private static IDtmUiFunction CreateDtmUiFunctionInteractor(IDtmUiFunction dtmUiFunction, IInfrastructureService infrastructureService)
        {
            // Order matters. Non-modal is tested first, so an object that implements both modal
            // and non-modal gets the dual-mode interactor. Modal-only, control and command objects
            // follow, and any other object falls back to the generic interactor.
            var dtmUiFunctionNonModal = dtmUiFunction as IDtmUiFunctionNonModal;
            if (dtmUiFunctionNonModal != null)
            {
                if (dtmUiFunctionNonModal is IDtmUiFunctionModal)
                {
                    var interactor = new DtmUiFunctionDualModeInteractor();
                    interactor.Initialize(dtmUiFunctionNonModal, infrastructureService, null);
                    return interactor;
                }

                var nonModalInteractor = new DtmUiFunctionNonModalInteractor();
                nonModalInteractor.Initialize(dtmUiFunctionNonModal, infrastructureService, null);
                return nonModalInteractor;
            }

            var dtmUiFunctionModal = dtmUiFunction as IDtmUiFunctionModal;
            if (dtmUiFunctionModal != null)
            {
                var interactor = new DtmUiFunctionModalInteractor();
                interactor.Initialize(dtmUiFunctionModal, infrastructureService, null);
                return interactor;
            }

            var dtmUiControlFunction = dtmUiFunction as IDtmUiControlFunction;
            if (dtmUiControlFunction != null)
            {
                var interactor = new DtmUiControlFunctionInteractor();
                interactor.Initialize(dtmUiControlFunction, infrastructureService, null);
                return interactor;
            }

            if (dtmUiFunction is ICommandFunction)
            {
                var interactor = new DtmUiCommandFunctionInteractor();
                interactor.Initialize(dtmUiFunction, infrastructureService, null);
                return interactor;
            }
            else
            {
                var interactor = new DtmUiFunctionInteractor();
                interactor.Initialize(dtmUiFunction, infrastructureService, null);
                return interactor;
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2000:DisposeObjectsBeforeLosingScope")]
        private IInvokeJobHandler CreateJobHandler()
        {
            IInvokeJobHandler ret;
            // Only the two known modes are accepted. Any other value throws ArgumentException
            // before a handler is returned.
            switch (_configuration.InvocationThreadConfiguration)
            {
                case InvocationThreadConfiguration.SharedThread:
                    // The shared handler is null in this mode once Dispose has run.
                    if (_globalJobHandler == null)
                    {
                        throw new InvalidOperationException(
                            InteractionManagerResource.InvalidOperationExceptionGlobalJobHandlerIsNull);
                    }
                    // The counter rises once per proxy that uses the shared handler, so it tracks
                    // how many proxies hold it.
                    _globalJobHandler.IncrementReferenceCounter();
                    ret = _globalJobHandler;
                    break;
                case InvocationThreadConfiguration.OneThreadPerDtmObject:
                    // A new handler is made for every loaded object, so each proxy runs on its own
                    // handler independent of this manager.
                    var jobHandler = new InvokeJobHandler(_jobHandlerWatchdog, true);
                    jobHandler.IncrementReferenceCounter();
                    ret = jobHandler;
                    break;
                default:
                    throw new ArgumentException(
                        InteractionManagerResource.ArgumentExceptionUnknownJobHandlerConfiguration);
            }
            return ret;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Reliability",
            "CA2001:AvoidCallingProblematicMethods")]
        private static InteractionManagerConfiguration LoadConfiguration()
        {
            // Only IOException and SerializationException are absorbed. Other exceptions
            // propagate. A missing file or an absorbed error yields a default configuration.
            InteractionManagerConfiguration configuration = null;
            try
            {
                string configPath = GetConfigPath();

                if (File.Exists(configPath))
                {
                    // The file holds the configuration in DataContractSerializer's XML form. It is
                    // opened read-only with shared read access.
                    var serializer = new DataContractSerializer(typeof(InteractionManagerConfiguration));
                    using (Stream fileStream = new FileStream(configPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        configuration = (InteractionManagerConfiguration)serializer.ReadObject(fileStream);
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (SerializationException)
            {
            }

            return configuration ?? new InteractionManagerConfiguration();
        }

        /// <summary>
        /// Example: an executing assembly A at C:\App\A.dll gives C:\App\A.config. If no directory
        /// can be taken from the location, the bare file name is returned.
        /// </summary>
        private static string GetConfigPath()
        {
            var assembly = Assembly.GetExecutingAssembly();
            string configurationFile = assembly.GetName().Name + ".config";
            var directory = Path.GetDirectoryName(assembly.Location);
            if (directory != null)
            {
                configurationFile = Path.Combine(directory, configurationFile);
            }

            return configurationFile;
        }

        /// <summary>
        /// Each of the three supported info types returns its ClassName. Any other type, including
        /// the base UiFunctionInfo itself, throws to LoadDtmUiFunction's caller.
        /// </summary>
        private static string GetClassName(UiFunctionInfo uiFunctionInfo)
        {
            if (uiFunctionInfo is UiControlFunctionInfo)
            {
                return uiFunctionInfo.ClassName;
            }
            else if (uiFunctionInfo is UiAppFunctionInfo)
            {
                return uiFunctionInfo.ClassName;
            }
            else if (uiFunctionInfo is UiCommandFunctionInfo)
            {
                return uiFunctionInfo.ClassName;
            }
            else
            {
                // Fallback incase another DTM Ui type is implemented, but not supported here.
                throw new NotSupportedException();
            }
        }
    }
}
