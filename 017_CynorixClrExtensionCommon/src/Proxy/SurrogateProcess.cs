/*
 * Runs DTM and UI objects in a separate surrogate process that is started lazily and exposes what
 * it loads as local proxies. The first call that needs the peer launches the executable with a
 * fresh Guid, the culture and the DPI mode as arguments. It waits on a named semaphore until the
 * process signals readiness, then connects an ObjectManagerServiceChannel and sends the initialize
 * and culture messages. A ManagedObjectTable then turns references returned by the channel into
 * proxies, registers local objects handed to the peer, and receives the peer's incoming
 * invocations. A timer closes everything once the table holds no objects. _shutdownSyncLock
 * serializes startup, that check and Dispose, so a later call starts a fresh process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.ClrExtension.Common.ObjectManagement;
using Cynorix.ClrExtension.Common.ObjectManagement.Interfaces;
using Cynorix.ClrExtension.Common.ObjectManagement.RemoteProxies;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt.Deployment;

namespace Cynorix.ClrExtension.Common.Proxy
{
  /// <summary>
  /// Proxy for a surrogate process.
  /// </summary>
  class SurrogateProcess : IGenericInvocation, IDisposable
  {
    readonly string _surrogateProcessPath;
    readonly string _interactionManagerConfiguration;

    /// <summary>
    /// Created in StartSurrogate after Connect and set to null in CloseSurrogate.
    /// </summary>
    ManagedObjectTable _managedObjectTable;
    ObjectManagerServiceChannel _surrogateManager;
    /// <summary>
    /// A named semaphore whose name embeds the Guid passed to the process; releasing it in
    /// Disconnect signals the surrogate to shut down.
    /// </summary>
    Semaphore _shutdownSignal;
    Timer _shutdownTimer;
    readonly object _shutdownSyncLock = new object();

    /// <summary>
    /// Kept so that a surrogate started later is sent the most recent culture in Connect.
    /// </summary>
    CultureInfo _currentCulture;
    readonly string _appDomainExtensionConfiguration;

    public SurrogateProcess(string surrogateProcessPath, string interactionManagerConfiguration, string appDomainExtensionConfiguration)
     {
      _surrogateProcessPath = surrogateProcessPath;
      _interactionManagerConfiguration = interactionManagerConfiguration;
      _currentCulture = Thread.CurrentThread.CurrentUICulture;
      _appDomainExtensionConfiguration = appDomainExtensionConfiguration;
    }

    public IDtm LoadDtm(ref string dtmRootPath, DynamicClassReference dtmRef)
    {
      CheckStartSurrogate();
      ObjectReference dtmReference = _surrogateManager.LoadDtm(ref dtmRootPath, dtmRef);
      // The cast requires the proxy returned by the table to implement IDtm, otherwise an
      // InvalidCastException is thrown; the other load methods follow the same pattern with their
      // own interfaces.
      return (IDtm)_managedObjectTable.GetOrAddRemoteObject(dtmReference);
    }

    public IDtmInfoBuilder CreateDtmInfoBuilder(ref string dtmRootPath, DynamicClassReference dtmInfoRef)
    {
      CheckStartSurrogate();
      ObjectReference dtmInfoBuilderReference = _surrogateManager.LoadDtmInfoBuilder(ref dtmRootPath, dtmInfoRef);
      return (IDtmInfoBuilder)_managedObjectTable.GetOrAddRemoteObject(dtmInfoBuilderReference);      
    }

    public IDtmUiFunction LoadDtmUi(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
    {
      CheckStartSurrogate();
      ObjectReference dtmUiReference = _surrogateManager.LoadDtmUi(ref dtmRootPath, assemblyInfo, uiFunctionInfo);
      return (IDtmUiFunction)_managedObjectTable.GetOrAddRemoteObject(dtmUiReference);
    }

    public IStaticFunction LoadStaticFunction(ref string dtmRootPath, DynamicClassReference staticFunctionRef)
    {
      CheckStartSurrogate();
      ObjectReference staticFunctionReference = _surrogateManager.LoadStaticFunction(ref dtmRootPath, staticFunctionRef);
      return (IStaticFunction)_managedObjectTable.GetOrAddRemoteObject(staticFunctionReference);
    }

    public HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, HostWindowCloseRequest closeRequestHandler, IDtmUiFunction dtmUiFunction, IUiStatusFacade uiStatus)
    {
      RemoteProxyBase dtmUiFunctionProxy = dtmUiFunction as RemoteProxyBase;

      if (dtmUiFunctionProxy == null) throw new ArgumentException("The UI Function should be a Remote Proxy here.", nameof(dtmUiFunction));
      // Requires a surrogate that is already running, which holds for a proxy it produced; a
      // stopped surrogate is not restarted by this method.
      if (_surrogateManager == null) throw new InvalidOperationException();

      CheckStartSurrogate();

      ObjectReference uiStatusReference = null;
      if (uiStatus != null)
      {
        // A status object that is already a proxy goes back as its existing reference instead of
        // being registered as a new local object.
        if (uiStatus is RemoteProxyBase surrogate) uiStatusReference = surrogate.ObjectReference;
        else uiStatusReference = _managedObjectTable.AddLocalObject(uiStatus);
      }

      // The handler is registered locally so the peer can call it back through this reference.
      ObjectReference closeRequestReference = _managedObjectTable.AddLocalObject(closeRequestHandler);

      return _surrogateManager.CreateHostWindow(hostWindowConfiguration, closeRequestReference, dtmUiFunctionProxy.ObjectReference, uiStatusReference);
    }

    public void ShowHostWindow(HostWindowReference hostWindowReference)
    {
      CheckStartSurrogate();
      var hwnd = _surrogateManager.ShowHostWindow(hostWindowReference);
      if (hwnd != IntPtr.Zero)
      {
        IntPtr parent;

        // Walks up to the top-level ancestor: for child, then frame, then top, GetParent returns
        // frame, then top, then zero, leaving hwnd at top.
        do
        {
          parent = NativeMethods.GetParent(hwnd);
          if (parent != IntPtr.Zero)
          {
            hwnd = parent;
          }
        } while (parent != IntPtr.Zero);

        // Restore the focus. See arch-632
        NativeMethods.BringWindowToTop(hwnd);
      }
    }

    public void CloseDtmUserInterface(HostWindowReference hostWindowReference)
    {
      if (_surrogateManager == null) throw new InvalidOperationException();
      CheckStartSurrogate();
      _surrogateManager.CloseDtmUserInterface(hostWindowReference);
    }

    public void ChangeCulture(CultureInfo culture)
    {
      _currentCulture = culture;
      // When no surrogate is running, the culture is only stored and Connect applies it later.
      if (_surrogateManager != null)
      {
        _surrogateManager.ChangeCulture(culture);
      }
    }

    public IntPtr CreateClientWindow(ObjectReference dtmUiFunctionRef)
    {
      if (_surrogateManager == null) throw new InvalidOperationException();

      CheckStartSurrogate();
      return _surrogateManager.CreateClientWindow(dtmUiFunctionRef);
    }

    #region IGenericInvocation members

    void IGenericInvocation.InvokeDispose(ObjectReference target)
    {
      _managedObjectTable.LocalInvocation.InvokeDispose(target);
    }

    InvokeResult IGenericInvocation.InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterEnvelopes)
    {
      return _managedObjectTable.LocalInvocation.InvokeMethod(target, method, parameterEnvelopes);
    }

    #endregion

    #region IDisposable Members

    public void Dispose()
    {
      // The lock keeps Dispose from overlapping a startup in CheckStartSurrogate or a shutdown
      // check by the timer.
      lock (_shutdownSyncLock)
      {
        CloseSurrogate();
      }
    }

    #endregion

    #region Private Methods

    void Connect()
    {
      // Format "D" gives hyphenated hex digits without spaces, so the value is safe as one
      // command-line argument; it also names both semaphores and the channel.
      string uniqueIdentifier = Guid.NewGuid().ToString("D");

      _shutdownSignal = new Semaphore(0, 1, "ShutdownSurrogateProcess_" + uniqueIdentifier);
      using (Semaphore version64BitSurrogateProcessStarted = new Semaphore(0, 1, "SurrogateProcessStarted_" + uniqueIdentifier))
      {
        string cultureName = Thread.CurrentThread.CurrentUICulture.Name;
        // An empty name would leave the space-separated argument missing and shift the arguments
        // after it, so a non-empty fallback is used.
        if (string.IsNullOrEmpty(cultureName))
        {
          cultureName = CultureInfo.InvariantCulture.TwoLetterISOLanguageName;
        }   
           
        string dpiAwareness = GetDpiAwareness();

        ProcessStartInfo startInfo = new ProcessStartInfo(_surrogateProcessPath,
                                                  string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", uniqueIdentifier, cultureName, dpiAwareness));
        Process.Start(startInfo);
        // Blocks without a timeout until the started process releases the semaphore.
        version64BitSurrogateProcessStarted.WaitOne();
      }

      ObjectManagerServiceChannel surrogateChannel = new ObjectManagerServiceChannel(uniqueIdentifier, this);

      _surrogateManager = surrogateChannel;

      // Start the channel, any requests are waiting.
      surrogateChannel.Connect();

      // initialize the proxy in the surrogate process (important self-discovery)
      _surrogateManager.Initialize(_interactionManagerConfiguration, _appDomainExtensionConfiguration);
      // Sends the stored culture, which can differ from the thread culture passed on the command
      // line after an earlier ChangeCulture.
      _surrogateManager.ChangeCulture(_currentCulture);
    }

    void Disconnect()
    {
      if (_surrogateManager != null)
      {
        _surrogateManager.Disconnect();
        // The channel is disconnected first, then the surrogate is told to exit.
        _shutdownSignal.Release();
        _shutdownSignal.Close();
        _shutdownSignal = null;

        _surrogateManager.Dispose();
        _surrogateManager = null;
      }
    }

    void StartSurrogate()
    {
      Connect();

      // Start the Object Management with the new Surrogate Manager.
      _managedObjectTable = new ManagedObjectTable(_surrogateManager);

      // Start a timer that checks in intervals if the surrogate process should be shut down
      _shutdownTimer = new Timer(ShutdownTimerCallback, null, 20000, 10000);
    }

    void CloseSurrogate()
    {
      if (_managedObjectTable != null)
      {
        // The timer is stopped before anything is disposed, so no new callback is scheduled
        // against a table that is being torn down.
        _shutdownTimer.Change(Timeout.Infinite, Timeout.Infinite);
        _shutdownTimer.Dispose();
        _shutdownTimer = null;

        _managedObjectTable.Dispose();
        _managedObjectTable = null;
        
        Disconnect();
      }
      else Disconnect();
    }

    void CheckStartSurrogate()
    {
      lock (_shutdownSyncLock)
      {
        if (_surrogateManager == null)
        {
          StartSurrogate();
        }
      }
    }

    #endregion

    void ShutdownTimerCallback(object state)
    {
      lock (_shutdownSyncLock)
      { 
        // Shuts down only when a table exists and is empty; doing the check under the lock keeps
        // it from interleaving with a concurrent startup.
        if ((_managedObjectTable != null) && (!_managedObjectTable.HasObjects))
        {
          CloseSurrogate();
        }
      }
    }

    static string GetDpiAwareness()
    {
      var os = Environment.OSVersion;

      var platformVersion = os.Version;

      // OS versions 6.0 and 6.1 only report whether the process is DPI aware, yielding one of two
      // strings.
      if (platformVersion.Major == 6 && platformVersion.Minor < 2)
      {
        return NativeMethods.IsProcessDPIAware() ? "IsDpiAware" : "NotDpiAware";
      }

      // 6.2 and later query the awareness level and fall back to the two-state check if that query
      // fails.
      if (platformVersion.Major > 6 || platformVersion.Major == 6 && platformVersion.Minor >= 2)
      {
        if (!NativeMethods.SafeGetProcessDpiAwareness(out var dpiAwareness))
        {
          return NativeMethods.IsProcessDPIAware() ? "IsDpiAware" : "NotDpiAware";
        }
        switch (dpiAwareness)
        {
          case NativeMethods.ProcessDpiAwareness.DpiUnaware: return "DpiUnaware";
          case NativeMethods.ProcessDpiAwareness.SystemDpiAware: return "SystemDpiAware";
          case NativeMethods.ProcessDpiAwareness.PerMonitorDpiAware: return "PerMonitorDpiAware";
        }
      }
      // Reached for major versions below 6 and for an awareness value not matched by the switch.
      return "NotDpiAware";
    }
  }
}
