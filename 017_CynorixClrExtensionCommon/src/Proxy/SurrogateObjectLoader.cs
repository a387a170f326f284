/*
 * Sends each proxy request on to the one SurrogateProcess and keeps a table of UiFunction objects
 * keyed by the Guid inside their HostWindowReference, so that the show, focus and close calls can
 * find the window that CreateHostWindow built. The table is guarded by a lock on the dictionary
 * itself. Every lookup goes through GetUiFunction, which throws for a reference that was never
 * created or that has already been closed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using Fdt.Deployment;

namespace Cynorix.ClrExtension.Common.Proxy
{
  /// <summary>
  /// Object loader whose DTM objects live in a surrogate process: loads go to the
  /// <see cref="SurrogateProcess"/> (started at the first load), and a DTM user interface is shown in a
  /// window of the local UI host that embeds the client window the surrogate creates.
  /// </summary>
  public sealed class SurrogateObjectLoader : IObjectLoader
  {
    readonly SurrogateProcess _surrogateProcess;
    readonly IUiHost _localUiHost;
    /// <summary>
    /// An entry lives from CreateHostWindow until CloseDtmUserInterface removes it.
    /// </summary>
    readonly Dictionary<Guid, UiFunction> _uiFunctions = new Dictionary<Guid, UiFunction>();

    public SurrogateObjectLoader(string surrogateProcessPath, string interactionManagerConfiguration, IUiHost localUiHost, string appDomainExtensionConfiguration)
    {
      _surrogateProcess = new SurrogateProcess(surrogateProcessPath, interactionManagerConfiguration, appDomainExtensionConfiguration);
      _localUiHost = localUiHost;
    }

    public IDtm CreateDtmProxy(ref string dtmRootPath, DynamicClassReference dtmRef)
    {
      // The root path is passed on by reference, so whatever value the surrogate process leaves in
      // it reaches the caller; the other Create methods do the same.
      return _surrogateProcess.LoadDtm(ref dtmRootPath, dtmRef);
    }

    public IDtmInfoBuilder CreateDtmInfoBuilderProxy(ref string dtmRootPath, DynamicClassReference dtmInfoRef)
    {
      return _surrogateProcess.CreateDtmInfoBuilder(ref dtmRootPath, dtmInfoRef);
    }

    public IDtmUiFunction CreateDtmUiFunctionProxy(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo)
    {
      return _surrogateProcess.LoadDtmUi(ref dtmRootPath, assemblyInfo, uiFunctionInfo);
    }

    public IStaticFunction CreateStaticFunctionProxy(ref string dtmRootPath, DynamicClassReference staticFunctionRef)
    {
      return _surrogateProcess.LoadStaticFunction(ref dtmRootPath, staticFunctionRef);
    }

    public HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, HostWindowCloseRequest closeRequestHandler, IDtmUiFunction dtmUiFunction, IUiStatusFacade uiStatus)
    {
      var uiFunction = new UiFunction(_surrogateProcess, _localUiHost, dtmUiFunction, uiStatus);
      // The window is built before the entry is added, so if Create throws, nothing is registered.
      uiFunction.Create(hostWindowConfiguration, closeRequestHandler);
      lock (_uiFunctions)
      {
        // Dictionary.Add throws ArgumentException if the same Guid is already present.
        _uiFunctions.Add(uiFunction.Id.Reference, uiFunction);
      }

      return uiFunction.Id;
    }

    public void ShowHostWindow(HostWindowReference hostWindowReference)
    {
      GetUiFunction(hostWindowReference).Show();
    }

    public void CloseDtmUserInterface(HostWindowReference hostWindowReference)
    {
      // The lookup comes first, so an unknown reference throws before anything is removed.
      UiFunction uiFunction = GetUiFunction(hostWindowReference);
      lock (_uiFunctions)
      {
        _uiFunctions.Remove(hostWindowReference.Reference);
      }

      // Close runs outside the lock, after the entry is already gone, so a second close of the
      // same reference fails in GetUiFunction.
      uiFunction.Close();
    }

    public void RequestFocus(HostWindowReference hostWindowReference)
    {
      GetUiFunction(hostWindowReference).Window.RequestFocus();
    }

    public void ChangeCulture(CultureInfo culture)
    {
      _surrogateProcess.ChangeCulture(culture);
    }

    public void Dispose()
    {
      _surrogateProcess.Dispose();
    }

    UiFunction GetUiFunction(HostWindowReference hostWindowReference)
    {
      // Uses the same lock as Add and Remove, so the lookup never sees the dictionary halfway
      // through a change.
      lock (_uiFunctions)
      {
        UiFunction uiFunction;
        if (!_uiFunctions.TryGetValue(hostWindowReference.Reference, out uiFunction))
        {
          throw new ArgumentException("Unknown host window.", nameof(hostWindowReference));
        }

        return uiFunction;
      }
    }
  }
}
