using System;
using System.Globalization;
using Cynorix.ClrExtension.Common.Messages;
using Cynorix.Dtm;
using Fdt.Deployment;

namespace Cynorix.ClrExtension.Common.ObjectManagement.Interfaces
{
  /// <summary>
  /// The services of the surrogate (helper) process: implemented there by the surrogate manager and on the
  /// client side by the channel that sends each call as a request.
  /// </summary>
  public interface ISurrogateManager : IGenericInvocation, IDisposable
  {
    void Initialize(string interactionManagerConfiguration, string appDomainExtensionConfiguration);

    ObjectReference LoadDtm(ref string dtmRootPath, DynamicClassReference dtmRef);

    ObjectReference LoadDtmUi(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo);

    ObjectReference LoadDtmInfoBuilder(ref string dtmRootPath, DynamicClassReference dtmInfoRef);

    ObjectReference LoadStaticFunction(ref string dtmRootPath, DynamicClassReference staticFunctionRef);

    HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, ObjectReference closeRequestHandler, ObjectReference dtmUiFunctionRef, ObjectReference uiStatusRef);

    IntPtr ShowHostWindow(HostWindowReference hostWindowReference);

    IntPtr CreateClientWindow(ObjectReference dtmUiFunctionRef);

    void CloseDtmUserInterface(HostWindowReference hostWindowReference);

    void ChangeCulture(CultureInfo culture);
  }
}
