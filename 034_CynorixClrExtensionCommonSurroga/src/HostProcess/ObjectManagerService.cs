/*
 * Connects the client and the surrogate process in both directions. Requests from the client
 * arrive through HandleRequest, which matches each one on its type, hands it to the surrogate
 * manager given in Setup, and wraps the result in the matching response. Calls going the other
 * way, on objects that live in the client, leave through InvokeMethod and InvokeDispose as
 * synchronous requests of the same types the handler accepts. Setup must run before the first
 * request is handled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.ClrExtension.Common.ObjectManagement.Interfaces;
using Cynorix.ClrExtension.Common.Transporters;

namespace Cynorix.ClrExtension.Common.HostProcess
{
    /// <summary>
    /// Server end of the surrogate process: answers the client's requests through the surrogate manager
    /// and sends the calls the surrogate side makes on client objects (callbacks, events) back to the
    /// client.
    /// </summary>
    internal class ObjectManagerService : TransporterServer, IGenericInvocation
    {
        private ISurrogateManager _surrogateManager;

        /// <summary>
        /// Must be called before any request arrives, because every case of HandleRequest except
        /// the default one dereferences the manager, and a null field would throw there.
        /// </summary>
        public void Setup(ISurrogateManager surrogateManager)
        {
            _surrogateManager = surrogateManager;
        }

        public InvokeResult InvokeMethod(ObjectReference target, MethodReference method, IEnumerable<ParameterCarrier> parameterCarriers)
        {
            // Blocks on the base class's synchronous request until the matching response comes
            // back, then returns only the result it carries.
            var response = ExecuteSynchroneousRequest<InvokeMethodRequest, InvokeMethodResponse>(new InvokeMethodRequest(target, method, parameterCarriers));
            return response.InvokeResult;
        }

        public void InvokeDispose(ObjectReference target)
        {
            ExecuteSynchroneousRequest<DisposeRequest, DisposeResponse>(new DisposeRequest { Target = target });
        }

        /// <summary>
        /// Each request type maps to exactly one case. A type with no case reaches the default and
        /// throws NotSupportedException naming the type, so adding a request type means adding a
        /// case here.
        /// </summary>
        protected override TransporterResponse HandleRequest(TransporterRequest request)
        {
            switch (request)
            {
                case InitializeRequest initialize:
                    _surrogateManager.Initialize(initialize.InteractionManagerConfiguration, initialize.AppDomainExtensionConfiguration);
                    return new InitializeResponse();

                case LoadDtmRequest loadDtm:
                {
                    // The path goes through a local because a property cannot be passed by ref.
                    // The lambda captures that local, so whatever root path the manager writes
                    // back is the value the response carries as ResolvedDtmRootPath.
                    string rootPath = loadDtm.DtmRootPath;
                    // Only the DTM and DTM UI loads run in the client's UI culture; the info
                    // builder and static function loads keep the thread's current culture.
                    ObjectReference reference = InCulture(loadDtm.UiCulture, () => _surrogateManager.LoadDtm(ref rootPath, loadDtm.DtmRef));
                    return new LoadDtmResponse { DtmReference = reference, ResolvedDtmRootPath = rootPath };
                }

                case LoadDtmUiRequest loadDtmUi:
                {
                    string rootPath = loadDtmUi.DtmRootPath;
                    ObjectReference reference = InCulture(loadDtmUi.UiCulture, () => _surrogateManager.LoadDtmUi(ref rootPath, loadDtmUi.AssemblyInfo, LoadDtmUiRequest.Resolve(loadDtmUi)));
                    return new LoadDtmUiResponse { DtmUiReference = reference, ResolvedDtmRootPath = rootPath };
                }

                case LoadDtmInfoBuilderRequest loadInfo:
                {
                    string rootPath = loadInfo.DtmRootPath;
                    ObjectReference reference = _surrogateManager.LoadDtmInfoBuilder(ref rootPath, loadInfo.DtmInfoRef);
                    return new LoadDtmInfoBuilderResponse { DtmInfoReference = reference, ResolvedDtmRootPath = rootPath };
                }

                case LoadStaticFunctionRequest loadStatic:
                {
                    string rootPath = loadStatic.DtmRootPath;
                    ObjectReference reference = _surrogateManager.LoadStaticFunction(ref rootPath, loadStatic.StaticFunctionRef);
                    return new LoadStaticFunctionResponse { StaticFunctionReference = reference, ResolvedDtmRootPath = rootPath };
                }

                case CreateHostWindowRequest createHostWindow:
                    return new CreateHostWindowResponse
                    {
                        WindowReference = _surrogateManager.CreateHostWindow(createHostWindow.WindowConfiguration, createHostWindow.CloseRequestHandler, createHostWindow.DtmUiFunction, createHostWindow.UiStatus)
                    };

                case ShowHostWindowRequest showHostWindow:
                {
                    IntPtr handle = _surrogateManager.ShowHostWindow(showHostWindow.WindowReference);
                    // A zero handle is sent as null and any other handle as its 64-bit value; the
                    // client window case below sends a zero handle as 0 instead.
                    return new ShowHostWindowResponse { WindowHandle = handle == IntPtr.Zero ? (long?)null : handle.ToInt64() };
                }

                case CreateClientWindowRequest createClientWindow:
                    return new CreateClientWindowResponse { WindowHandle = _surrogateManager.CreateClientWindow(createClientWindow.DtmUiFunction).ToInt64() };

                case CloseDtmUserInterfaceRequest closeUi:
                    _surrogateManager.CloseDtmUserInterface(closeUi.WindowReference);
                    return new CloseDtmUserInterfaceResponse();

                case ChangeCultureRequest changeCulture:
                    // An unknown or null culture name makes the CultureInfo constructor throw
                    // before the manager is called.
                    _surrogateManager.ChangeCulture(new CultureInfo(changeCulture.CultureName));
                    return new ChangeCultureResponse();

                case InvokeMethodRequest invokeMethod:
                    // These are incoming calls on objects that live in the surrogate; the outgoing
                    // InvokeMethod above sends the same request type for objects in the client.
                    return new InvokeMethodResponse { InvokeResult = _surrogateManager.InvokeMethod(invokeMethod.Target, invokeMethod.Method, invokeMethod.ParameterCarriers) };

                case DisposeRequest dispose:
                    _surrogateManager.InvokeDispose(dispose.Target);
                    return new DisposeResponse();

                default:
                    throw new NotSupportedException("Unknown request " + request.GetType().Name);
            }
        }

        /// <summary>Loads with the client's user interface culture, as the client asked.</summary>
        private static T InCulture<T>(string cultureName, Func<T> load)
        {
            // A null or empty name leaves the thread's culture as it is.
            if (string.IsNullOrEmpty(cultureName))
            {
                return load();
            }

            // The previous culture is saved and restored in finally, so the thread gets its
            // culture back even when the load throws. A bad name fails in the constructor before
            // anything has changed.
            CultureInfo previous = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
            try
            {
                return load();
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = previous;
            }
        }
    }
}
