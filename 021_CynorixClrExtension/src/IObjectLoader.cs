using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

using Fdt.Deployment;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension
{
	/// <summary>
	/// Common interface of any ObjectLoader
	/// </summary>
	/// <remarks>An Object Loader can be compared to an extended Proxy for DTMs, UI functions and Static Fuctions.
	/// An object loader just creates wrapper objects which are transparent regarding the calls passed to this wrapper.
	/// 
	/// Figure below lists components and their responsibilities in a scenario with CLR extensions:
	/// <list type="bullet">
	/// <item><description><b>Loader</b> : Starts a managed Proxy and creates Object Loaders.
	/// This component manages all Object Loaders in an application.</description></item> 
	/// <item><description><b>Managed Proxy</b> : Creates ObjectLoaders.
	/// There are references to the Object Loaders which have been created.
	/// </description></item> 
	/// <item><description><b>ObjectLoader</b> : Loads DTMs, UI Functions, Static Functions.
	/// All needed asseblies are provided by the ObjectLoader.</description></item> 
	/// </list>
	/// 
	/// The loader has the possibility to call a method of the Object Lader. This method tells the Object Loader that it should
	/// free all of its resources. This is typically the case when the application is closed. 
	/// 
	/// Figure below shows the allocation and resource releasing of the components in an application containing GUI access to DTMs:
	/// 
	/// <img src="../extension/gui.png">
	/// 
	/// Figure below shows the allocation and resource releasing of the components in an application where only the DTM C API is used:
	/// 
	/// <img src="../extension/api.png">
	/// 
	/// </remarks>
	public interface IObjectLoader : IDisposable {
	    /// <summary>
		/// returns an instance of DTM from the loaded Assembly
		/// </summary>
		/// <param name="dtmRootPath">path to the root directory of the deployed DTM package</param>
        /// <param name="dtmRef">reference to a DTM</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
		IDtm CreateDtmProxy(ref string dtmRootPath, DynamicClassReference dtmRef);

	    /// <summary>
	    /// returns an instance of an IDTMInfoBuilder from the loaded assembly
	    /// </summary>
		/// <param name="dtmRootPath">path to the root directory of the deployed DTM package</param>
        /// <param name="dtmInfoRef">reference to a DTM info builder</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
		IDtmInfoBuilder CreateDtmInfoBuilderProxy(ref string dtmRootPath, DynamicClassReference dtmInfoRef);

	    /// <summary>
		/// returns an instance of DTM UI Function from the loaded assembly
		/// </summary>
		/// <param name="dtmRootPath">path to the root directory of the deployed DTM package</param>
        /// <param name="assemblyInfo">package information</param>
        /// <param name="uiFunctionInfo">UI function information</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
		IDtmUiFunction CreateDtmUiFunctionProxy(ref string dtmRootPath, AssemblyInfo assemblyInfo, UiFunctionInfo uiFunctionInfo);

	    /// <summary>
		/// returns an instance of Static Function from the loaded assembly
		/// </summary>
		/// <param name="dtmRootPath">path to the root directory of the deployed DTM package</param>
        /// <param name="staticFunctionRef">a reference to a static function</param>
        [SuppressMessage("Microsoft.Design", "CA1045:DoNotPassTypesByReference")]
		IStaticFunction CreateStaticFunctionProxy(ref string dtmRootPath, DynamicClassReference staticFunctionRef);

	    /// <summary>
	    /// returns an instance of a host window object
	    /// </summary>
	    /// <param name="hostWindowConfiguration">configuration information for the host window</param>
	    /// <param name="closeRequestHandler">close request handler</param>
	    /// <param name="dtmUiFunction">the UI function whose UI will be integrated into the new host window</param>
        /// <param name="uiStatus">the UI status facade to be integrated into the host and the UI.</param>
        HostWindowReference CreateHostWindow(HostWindowConfiguration hostWindowConfiguration, HostWindowCloseRequest closeRequestHandler, IDtmUiFunction dtmUiFunction, IUiStatusFacade uiStatus);

	    /// <summary>
	    /// Displays the host window with UI on the visible display.
	    /// </summary>
	    /// <param name="hostWindowReference">Reference to the host window to display</param>
	    /// <remarks>The host window is always created as invisible.</remarks>
	    void ShowHostWindow(HostWindowReference hostWindowReference);


	    /// <summary>
	    /// Closes the DTM user interface.
	    /// </summary>
	    /// <param name="hostWindowReference">Reference to the host window to be closed</param>
	    void CloseDtmUserInterface(HostWindowReference hostWindowReference);

	    /// <summary>
	    /// Puts the focus on the DTM user interface in the specified host window.
	    /// </summary>
	    /// <param name="hostWindowReference">Reference to the host window</param>
        void RequestFocus(HostWindowReference hostWindowReference);
	    
	    /// <summary>
	    /// Switches the culture of the UI Function
	    /// </summary>
	    /// <param name="culture">the target culture</param>
		void ChangeCulture(CultureInfo culture);


	}
}
