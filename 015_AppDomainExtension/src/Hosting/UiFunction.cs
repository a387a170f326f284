/*
 * Ties one DTM UI function to a host window. Create must run first: it asks the UI host for a
 * window and subscribes to the window's events. For non-modal functions it also passes the
 * standard and custom actions, wrapped for lifetime management. Show then has the loader build the
 * remote window for a control function and hosts that handle in a HostWindow. Close unsubscribes
 * and force-closes. A close request from the frame UI is forwarded to the handler given to Create,
 * tagged with this instance's Id.
 */
namespace AppDomainExtension.Hosting
{
   using System;

   using ObjectLoader;
   using Cynorix.ClrExtension;
   using Cynorix.Dtm.Ui;
   using System.Windows.Interop;
   using Utility;
   using System.Runtime.InteropServices;
   using AppDomainExtension.Proxy;
   using AppDomainExtension.LifetimeWrapper;

   internal class UiFunction
   {
      private readonly IAppDomainObjectLoader _appDomainObjectLoader;
      private readonly IUiHost _uiHost;
      private readonly IDtmUiFunction _dtmUiFunction;

      private HostWindowCloseRequest _closeRequest;


      public UiFunction(IAppDomainObjectLoader appDomainObjectLoader,
                        IUiHost uiHost,
                        IDtmUiFunction dtmUiFunction)
      {
         _appDomainObjectLoader = appDomainObjectLoader;
         _uiHost = uiHost;
         _dtmUiFunction = dtmUiFunction;

         // A fresh Guid per instance lets the close handler tell windows apart.
         Id = new HostWindowReference(Guid.NewGuid());
      }

      public IUiHostWindow Window
      {
         get;
         private set;
      }

      public HostWindowReference Id
      {
         get;
         private set;
      }

      public void Create(HostWindowConfiguration configuration,
                         HostWindowCloseRequest closeRequestHandler,
                         IUiStatusFacade uiStatus)
      {
         _closeRequest = closeRequestHandler;

         if (_dtmUiFunction is IDtmUiFunctionNonModal)
         {
            var dtmUiFunctionNonModal = (IDtmUiFunctionNonModal)_dtmUiFunction;
			
			IStandardActions standardActions = null;
			IApplicationSpecificActions customActions = null;
			// Any failure here, such as an actions object that is not the expected proxy type,
			// leaves the affected wrappers null, and the window is still created; if the first
			// cast fails, custom actions stay null too.
			try
			{
				standardActions = new StandardActionsLifetimeWrapper((StandardActionsProxy)dtmUiFunctionNonModal.StandardActions);
				IApplicationSpecificActions customActionsInner = dtmUiFunctionNonModal.CustomActions;
				if (customActionsInner != null)
				{
				    customActions = new ApplicationSpecificActionsLifetimeWrapper((ApplicationSpecificActionsProxy)customActionsInner);
				}
			}
			catch
			{
				//Ignore all exceptions.
			}
			
            Window = _uiHost.CreateWindow(configuration, uiStatus, standardActions, customActions);
         }
         else
         {
            // Modal functions get no status facade and no actions.
            Window = _uiHost.CreateWindow(configuration, null, null, null);
         }

         Window.UiControlLoaded += HandleUiControlLoaded;
         Window.UiCloseRequest += HandleCloseRequestByFrameUi;
      }

      public IntPtr Show()
      {
         // Show only works after Create and for a control function that is a
         // DtmUiControlFunctionProxy; anything else throws ApplicationException.
         if (!(_dtmUiFunction is IDtmUiControlFunction))
         {
            throw new ApplicationException("The UI Function should be a control function here.");
         }

         if (Window == null)
         {
            throw new ApplicationException("The Window has not been created yet.");
         }

         var proxy = _dtmUiFunction as DtmUiControlFunctionProxy;
         if (proxy == null)
         {
            throw new ApplicationException("The UI Function should be a proxy here.");
         }

         var marshaller = (IDtmUiControlFunctionRemoteable)proxy.WrappedMarshaller;

         // Sends the request to the remotable AppDomainObjectLoader to create
         // the remote window and gets back the HWND
         IntPtr hwndRemoteChild = _appDomainObjectLoader.CreateClientWindow(marshaller);

         var hostWindow = new HostWindow(hwndRemoteChild);

         Window.HostWpfControl(hostWindow);

         return hwndRemoteChild;
      }

      /// <summary>
      /// Expects Create to have run, since Window is used here without a null check.
      /// </summary>
      public void Close()
      {
         Window.UiControlLoaded -= HandleUiControlLoaded;
         Window.UiCloseRequest -= HandleCloseRequestByFrameUi;
         
         Window.ForceClose();
      }

      private void HandleUiControlLoaded()
      {
         var func = _dtmUiFunction as IDtmUiControlFunction;
         if (func != null)
         {
            func.ControlLoaded();
         }
      }

      private void HandleCloseRequestByFrameUi()
      {
         _closeRequest(Id);
      }
   }
}
