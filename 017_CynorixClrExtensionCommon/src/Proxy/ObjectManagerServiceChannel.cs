/*
 * Carries object-management traffic between this process and a peer over a TransporterClient
 * identified by id. For each outgoing ISurrogateManager or IGenericInvocation call, the arguments
 * are packed into a request message and the call blocks in ExecuteSynchroneousRequest until the
 * typed response arrives. Results are then copied out, including the resolved DTM root path
 * written back through ref parameters. Incoming InvokeMethod and Dispose requests reach
 * HandleRequest and are forwarded to the IGenericInvocation given at construction, with results
 * wrapped in response messages; any other request type throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.ClrExtension.Common.ObjectManagement;
using Cynorix.ClrExtension.Common.ObjectManagement.Interfaces;
using Cynorix.ClrExtension.Common.Transporters;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt.Deployment;

namespace Cynorix.ClrExtension.Common.Proxy
{
  internal class ObjectManagerServiceChannel : TransporterClient, ISurrogateManager
  {
    /// <summary>
    /// Local target for requests arriving from the peer; SurrogateProcess passes itself here, so
    /// incoming calls land in its object table.
    /// </summary>
    private readonly IGenericInvocation _callback;

    public ObjectManagerServiceChannel(string id, IGenericInvocation callback)
        : base(id)
    {
      _callback = callback;
    }

    #region IGenericInvocation members

    void IGenericInvocation.InvokeDispose(ObjectReference target)
    {
      DisposeRequest request = new DisposeRequest() { Target = target };
      // The response carries nothing that is read; the call only waits until the peer confirms the
      // dispose.
      ExecuteSynchroneousRequest<DisposeRequest, DisposeResponse>(request);
    }

    InvokeResult IGenericInvocation.InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers)
    {
      InvokeMethodRequest request = new InvokeMethodRequest(target, method, parameterCarriers);
      InvokeMethodResponse response = ExecuteSynchroneousRequest<InvokeMethodRequest, InvokeMethodResponse>(request);
      return response.InvokeResult;
    }

    #endregion

    #region ISurrogateManager members

    public void Initialize(string interactionManagerConfiguration, string appDomainExtensionConfiguration)
    {
      var request = new InitializeRequest();
      request.InteractionManagerConfiguration = interactionManagerConfiguration;
      request.AppDomainExtensionConfiguration = appDomainExtensionConfiguration;
      ExecuteSynchroneousRequest<InitializeRequest, InitializeResponse>(request);
    }

    public ObjectReference LoadDtm(ref string dtmRootPath, DynamicClassReference dtmRef)
    {
      LoadDtmRequest request = new LoadDtmRequest()
      {
        DtmRootPath = dtmRootPath,
        DtmRef = dtmRef,
        UiCulture = Thread.CurrentThread.CurrentUICulture.Name
      };
      LoadDtmResponse response = ExecuteSynchroneousRequest<LoadDtmRequest, LoadDtmResponse>(request);
      // The ref argument is overwritten with the path the peer resolved, so the caller continues
      // with the peer's view of the root path. The other load methods do the same.
      dtmRootPath = response.ResolvedDtmRootPath;
      return response.DtmReference;
    }

    public ObjectReference LoadDtmUi(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
    {
      // Built through the message's factory rather than an initializer, and unlike LoadDtm no
      // culture name is added here.
      LoadDtmUiRequest request = LoadDtmUiRequest.Create(dtmRootPath, uiFunctionInfo, assemblyInfo);
      var response = ExecuteSynchroneousRequest<LoadDtmUiRequest, LoadDtmUiResponse>(request);
      dtmRootPath = response.ResolvedDtmRootPath;
      return response.DtmUiReference;
    }

    public ObjectReference LoadDtmInfoBuilder(ref string dtmRootPath, DynamicClassReference dtmInfoRef)
    {
      LoadDtmInfoBuilderRequest request = new LoadDtmInfoBuilderRequest() { DtmRootPath = dtmRootPath, DtmInfoRef = dtmInfoRef };
      LoadDtmInfoBuilderResponse response = ExecuteSynchroneousRequest<LoadDtmInfoBuilderRequest, LoadDtmInfoBuilderResponse>(request);
      dtmRootPath = response.ResolvedDtmRootPath;
      return response.DtmInfoReference;
    }

    public ObjectReference LoadStaticFunction(ref String dtmRootPath, DynamicClassReference staticFunctionRef)
    {
      LoadStaticFunctionRequest request = new LoadStaticFunctionRequest() { DtmRootPath = dtmRootPath, StaticFunctionRef = staticFunctionRef };
      LoadStaticFunctionResponse response = ExecuteSynchroneousRequest<LoadStaticFunctionRequest, LoadStaticFunctionResponse>(request);
      dtmRootPath = response.ResolvedDtmRootPath;
      return response.StaticFunctionReference;
    }

    public HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, ObjectReference closeRequestHandler, ObjectReference dtmUiFunctionRef, ObjectReference uiStatusRef)
    {
      CreateHostWindowRequest request = new CreateHostWindowRequest()
      {
        WindowConfiguration = hostWindowConfiguration,
        CloseRequestHandler = closeRequestHandler,
        DtmUiFunction = dtmUiFunctionRef,
        UiStatus = uiStatusRef
      };
      CreateHostWindowResponse response = ExecuteSynchroneousRequest<CreateHostWindowRequest, CreateHostWindowResponse>(request);
      return response.WindowReference;
    }

    public IntPtr ShowHostWindow(HostWindowReference hostWindowReference)
    {
      ShowHostWindowRequest request = new ShowHostWindowRequest()
      {
        WindowReference = hostWindowReference
      };

      ShowHostWindowResponse response = ExecuteSynchroneousRequest<ShowHostWindowRequest, ShowHostWindowResponse>(request);

      // A missing handle maps to IntPtr.Zero, which SurrogateProcess.ShowHostWindow treats as
      // nothing to bring to the front.
      if (!response.WindowHandle.HasValue) return IntPtr.Zero;
      return new IntPtr(response.WindowHandle.Value);
    }

    public IntPtr CreateClientWindow(ObjectReference dtmUiFunctionRef)
    {
      CreateClientWindowRequest request = new CreateClientWindowRequest()
      {
        DtmUiFunction = dtmUiFunctionRef
      };

      var response = ExecuteSynchroneousRequest<CreateClientWindowRequest, CreateClientWindowResponse>(request);

      // Here the handle is not nullable, so it is wrapped without a zero check.
      return new IntPtr(response.WindowHandle);
    }

    public void CloseDtmUserInterface(HostWindowReference hostWindowReference)
    {
      CloseDtmUserInterfaceRequest request = new CloseDtmUserInterfaceRequest()
      {
        WindowReference = hostWindowReference
      };

      ExecuteSynchroneousRequest<CloseDtmUserInterfaceRequest, CloseDtmUserInterfaceResponse>(request);
    }

    public void ChangeCulture(CultureInfo culture)
    {
      ChangeCultureRequest request = new ChangeCultureRequest()
      {
        CultureName = culture.Name
      };

      ExecuteSynchroneousRequest<ChangeCultureRequest, ChangeCultureResponse>(request);
    }

    #endregion

    #region Transporter interface

    protected override TransporterResponse HandleRequest(TransporterRequest request)
    {
      // Dispatches on the runtime type of the incoming message; only these two kinds are served.
      switch (request)
      {
        case InvokeMethodRequest invokeMethodRequest:
          return HandleInvokeMethodRequest(invokeMethodRequest);
          
        case DisposeRequest disposeRequest:
          // The dispose is forwarded first, and the empty response is returned only after it
          // completes without throwing.
          _callback.InvokeDispose(disposeRequest.Target);
          return new DisposeResponse();
          
        default:
          // Any other request type fails here instead of returning a response.
          throw new NotImplementedException();
      }
    }

    TransporterResponse HandleInvokeMethodRequest(InvokeMethodRequest invokeMethodRequest)
    {
      // Target, method and parameters pass through unchanged; the local InvokeResult is returned
      // to the peer as is.
      InvokeResult invokeResult = _callback.InvokeMethod(invokeMethodRequest.Target, invokeMethodRequest.Method, invokeMethodRequest.ParameterCarriers);
      return new InvokeMethodResponse()
      {
        InvokeResult = invokeResult
      };
    }

    #endregion
  }
}
