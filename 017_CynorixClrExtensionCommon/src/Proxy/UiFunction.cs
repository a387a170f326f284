using System;
using System.Windows;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.ClrExtension.Common.ObjectManagement.RemoteProxies;
using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension.Common.Proxy
{
  /// <summary>
  /// Helper class to unify IdtmUiFunction and IdtmUiControlFunction
  /// </summary>
  internal class UiFunction
  {
    readonly SurrogateProcess _surrogateProcess;
    readonly IUiHost _uiHost;
    readonly IDtmUiFunction _dtmUiFunction;
    readonly IUiStatusFacade _uiStatus;

    HostWindowCloseRequest _closeRequest;

    public UiFunction(SurrogateProcess surrogateProcess, IUiHost uiHost, IDtmUiFunction dtmUiFunction, IUiStatusFacade uiStatus)
    {
      _surrogateProcess = surrogateProcess;
      _uiHost = uiHost;
      _dtmUiFunction = dtmUiFunction;
      // The host's status facade goes to the host window instead of the remote object table.
      _uiStatus = uiStatus; // the status facade is not part of the object management, since shared-state is problematic with cross-process property access
      Id = new HostWindowReference(Guid.NewGuid());
    }

    public IUiHostWindow Window { get; private set; }
    public HostWindowReference Id { get; private set; }

    /// <summary>
    /// Non-modal functions also get the status facade and action sets from the host; the others get
    /// a plain window.
    /// </summary>
    public void Create(HostWindowConfiguration configuration, HostWindowCloseRequest closeRequestHandler)
    {
      _closeRequest = closeRequestHandler;

      // Metadata request on UI function
      if (!(_dtmUiFunction is IDtmUiFunctionNonModal)) Window = _uiHost.CreateWindow(configuration, null, null, null);
      else // UI supports DTM state handling -> more services required from the host
      {
        var dtmUiFunctionNonModal = _dtmUiFunction as IDtmUiFunctionNonModal;
        IStandardActions standardActions = null;
        IApplicationSpecificActions customActions = null;
        // Errors while reading the actions are swallowed; the window is then created with null
        // action sets.
        try
        {
          standardActions = dtmUiFunctionNonModal.StandardActions;
          customActions = dtmUiFunctionNonModal.CustomActions;
        }
        catch {}
        
        // ask the host to create a window for us
        Window = _uiHost.CreateWindow(configuration, _uiStatus, standardActions, customActions);
      }

      // UI Actions
      Window.UiControlLoaded += HandleUiControlLoaded;
      Window.UiCloseRequest += HandleCloseRequestByFrameUi;
    }

    public void Show()
    {
      RemoteProxyBase dtmUiFunctionProxy = _dtmUiFunction as RemoteProxyBase;

      if (dtmUiFunctionProxy == null) throw new ApplicationException("The UI Function should be a Remote Proxy here.");
      // Create must be called before Show.
      if (Window == null) throw new ApplicationException("The Window has not been created yet.");

      // create the window is client process
      IntPtr windowHandle = _surrogateProcess.CreateClientWindow(dtmUiFunctionProxy.ObjectReference);

      // Hosts able to embed a native handle do so directly; otherwise the handle is wrapped in a
      // WPF element.
      if ((Window is IUiHostWindow2) && ((IUiHostWindow2)Window).SupportsHwndHosting)
      {
        ((IUiHostWindow2)Window).HostHwnd(windowHandle);
      }
      else
      {
        // wrap in HWND -> WPF
        HostWindow hostWindowElement = new HostWindow(windowHandle);

        // Add WPF control to window
        Window.HostWpfControl(hostWindowElement);
      }
    }

    /// <summary>
    /// Handlers are removed before the forced close so that closing raises no close request back to
    /// the caller.
    /// </summary>
    public void Close()
    {
      Window.UiControlLoaded -= HandleUiControlLoaded;
      Window.UiCloseRequest -= HandleCloseRequestByFrameUi;
      Window.ForceClose();
    }

    void HandleUiControlLoaded()
    {
      if (_dtmUiFunction is IDtmUiControlFunction uiControlFunction)
      {
        uiControlFunction.ControlLoaded();
      }
    }

    void HandleCloseRequestByFrameUi()
    {
      // Passes this window's id so the handler knows which UI to close.
      _closeRequest(Id);
    }
  }

  
}
