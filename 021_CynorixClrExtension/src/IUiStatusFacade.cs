using System;
using System.Diagnostics.CodeAnalysis;

using Cynorix.Dtm;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Ui;

namespace Cynorix.ClrExtension
{
	/// <summary>
	/// A special type of status facade to be used with the UI host and particular <see cref="IUiControl">UI controls</see>.
	/// </summary>
	public interface IUiStatusFacade {
		/// <summary>
		/// Reports an occurrence of <see cref="IDevice.OnlineStateChanged"/>.
		/// </summary>
		/// <seealso cref="IDevice.IsCommunicationAllowed"/>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		event OnlineStateChangedEventHandler OnlineStateChanged;

		/// <summary>
		/// Reports an occurrence of <see cref="IDevice.CommunicationInProgressChanged"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;

		/// <summary>
		/// Reports an occurrence of <see cref="IDevice.ModifiedInDtmChanged"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		event ModifiedInDtmChangedEventHandler ModifiedInDtmChanged;
		
		/// <summary>
		/// Reports an occurrence of <see cref="IDevice.ModifiedInDeviceChanged"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		event ModifiedInDeviceChangedEventHandler ModifiedInDeviceChanged;
		
		/// <summary>
		/// Reports an occurrence of <see cref="Dtm.Ui.IUiFacade.DataSourceChanged"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It is defined by the FDT specification.")]
		event DataSourceChangedHandler DataSourceChanged;
		
		/// <summary>
		/// Reports an occurrence of <see cref="Dtm.Ui.IUiFacade.ParametersSummaryStateChanged"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It is defined by the FDT specification.")]
		event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged;

		/// <summary>
		/// Reports an occurrence of <see cref="Dtm.Ui.IUiFacade.ServiceModeActiveChanged"/>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It is defined by the FDT specification.")]
		event ServiceModeActiveChangedHandler ServiceModeActiveChanged;
	    
		/// <summary>
		/// Reports an occurrence of <see cref="Dtm.IDevice.DeviceStatusChanged">IDevice.DeviceStatusChanged</see>.
		/// </summary>
		[SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly", Justification = "It is defined by the FDT specification.")]
		[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "It is defined by the FDT specification.")]
		event DeviceStatusChangedEventHandler DeviceStatusChanged;

		/// <summary>
		/// Indicates whether a communication with the device is allowed in the current circumstances.
		/// </summary>
        /// <remarks>If it returns <c>false</c> then ongoing communication must be stopped and no further communication may be started.</remarks>
        bool IsCommunicationAllowed { get; }

		/// <summary>
		/// Retrieves the current activity status of a device and the DTM.
		/// </summary>
		/// <remarks>Only if this property gives a valid result, communication with the device may be performed. 
		/// Otherwise, it is important to set the communication consistently into an off-line mode.</remarks>
		OnlineState OnlineState { get; }
		
		/// <summary>
		/// Retrieves a value being <c>true</c> if a communication is currently ongoing or <c>false</c> otherwise.
		/// </summary>
		bool CommunicationInProgress { get; }

		/// <summary>
		/// Returns an object of <see cref="DataSource"/> which may be used to determine the
		/// source from which displayed data were read.
		/// </summary>
		DataSource DataSource { get; }

		/// <summary>
		/// Returns detailed information of a modification of data in a device stored in the DTM.
		/// </summary>
		/// <remarks>Before calling any download resp. upload method this method retrieves the current modification flag
		/// The flag set after the method call may be cached and provided at future calls until <see cref="IDevice.ModifiedInDtmChanged"/> occurs.</remarks>
		ModificationInDtm ModifiedInDtm { get; }

		/// <summary>
		/// Returns a new object of <see cref="ModificationInDevice"/> which describes the detailed status of the modification.
		/// </summary>
		/// <remarks>The modification flag may be cached after this call until <see cref="IDevice.ModifiedInDeviceChanged"/> occurs.</remarks>
        ModificationInDevice? ModifiedInDevice { get; }

		/// <summary>
		/// Returns an object of <see cref="ParametersSummaryState"/> which describes the overall status of device parameter values read from a device.
		/// </summary>
		ParametersSummaryState ParameterSummaryState { get; }

		/// <summary>
		/// Returns a value being <c>true</c> if currently is active or <c>false</c> if the service mode is not active.
		/// </summary>
        /// <remarks>When mode the service mode is active, the DTM may not start any communication with the device.</remarks>
        bool ServiceModeIsActive { get; }

		/// <summary>
		/// Returns a descriptor of the current service mode.
		/// </summary>
        string ServiceModeDescriptor { get; }
        
        /// <summary>
		/// Returns a value being <c>true</c> if supports interactions with a device which has no instance of a DTM, otherwise it returns <c>false</c>.
		/// </summary>
        bool SupportsOnlineOperation { get; }
        
        /// <summary>
		/// Retrieves the last status fetched with ReadDeviceStatus
		/// </summary>
        DeviceStatus CachedDeviceStatus { get; }

		/// <summary>
		/// Returns the status of the device.
		/// </summary>
		/// <param name="progress">Handler for progress callbacks.</param>
		/// <remarks>The construction behind this method is very simple. A user interface may implement a gauge which
		/// can even be moved back to 0 % and can be moved up to 90 %. During execution of this method, 90 % of the gauge is advanced.</remarks>
		/// <returns>A reference to the result of the asynchronous operation which is <see cref="Fdt.Dtm.DeviceStatus">DeviceStatus</see></returns>
		/// <remarks>An exception is raised, if the status or the ComMode is not known (the communication is already inactive).</remarks>
		IAsyncResult BeginReadDeviceStatus(ProgressCallback progress, AsyncCallback callback, Object asyncState);

		/// <summary>
		/// Gets the status of the device.
		/// </summary>
        /// <param name="asyncResult">An IAsyncResult object which determines the call to wait.</param>
		/// <returns>Object of <see cref="DeviceStatus"/></returns>
        DeviceStatus EndReadDeviceStatus(IAsyncResult asyncResult);
	}
}
