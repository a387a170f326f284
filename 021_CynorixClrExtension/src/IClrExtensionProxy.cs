namespace Cynorix.ClrExtension
{
    /// <summary>
    /// Common interface for proxies of the CLR extension
    /// </summary>
    public interface IClrExtensionProxy {
	    /// <summary>
	    /// Returns an Object Loader to allow providing runtime instances of requested DTMs, UI functions and Static Functions
	    /// </summary>
	    /// <param name="targetRuntimeVersion">IntendecTargetCLR to be used by the loader</param>
	    /// <param name="targetPlatform">IntendedTargetPlatform to be used by the loader</param>
	    /// <param name="interactionManagerConfiguration">InteractionManager information to be used by the loader</param>
        /// <param name="localUiHost">The UI host which is accessible in the same application domain.</param>
        /// <param name="appDomainConfiguration">The configuration of the application domain in which the object loader will run.</param>
        /// <remarks>The Clr Extension Proxy may refuse to provide an Object Loader by returning null.</remarks>
        IObjectLoader GetObjectLoader(Fdt.Deployment.TargetCLR targetRuntimeVersion, Fdt.Deployment.TargetPlatform targetPlatform, string interactionManagerConfiguration, IUiHost localUiHost, string appDomainConfiguration);
    }
}
