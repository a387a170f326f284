using System.IO;
using Fdt.Deployment;

namespace Cynorix.ClrExtension.Common.Proxy
{
  /// <summary>
  /// The CLR extension proxy of the surrogate client (the class a CLR extension manifest names): hands out
  /// object loaders whose DTM objects run in the surrogate process, the program
  /// Cynorix.ClrExtension.Common.Surrogate.exe beside this assembly.
  /// </summary>
  public class SurrogateClrExtensionProxy : IClrExtensionProxy
  {
    public const string SurrogateProcessFileName = "Cynorix.ClrExtension.Common.Surrogate.exe";

    public IObjectLoader GetObjectLoader(TargetCLR targetRuntimeVersion, TargetPlatform targetPlatform, string interactionManagerConfiguration, IUiHost localUiHost, string appDomainConfiguration)
    {
      string surrogateProcessPath = Path.Combine(Path.GetDirectoryName(typeof(SurrogateClrExtensionProxy).Assembly.Location), SurrogateProcessFileName);
      return new SurrogateObjectLoader(surrogateProcessPath, interactionManagerConfiguration, localUiHost, appDomainConfiguration);
    }
  }
}
