using System;


namespace AppDomainExtension
{
	/// <summary>
	/// Remoteable mirror of a function list: the value crosses the boundary inside a
	/// ParameterCarrier and change notification uses a remoteable delegate type rather than a plain
	/// event handler.
	/// </summary>
	internal interface IFunctionRemoteable
	{
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Functions.FunctionInfo> FunctionInfo {get;}
		event FunctionsChangedEventHandlerRemoteable FunctionsChanged;
	}

	/// <summary>
	/// Every operation follows the Begin/End pattern: the Begin call returns a
	/// CalleAsyncResultCarrier, and that same carrier is the only handle accepted by the matching
	/// Cancel and End calls.
	/// </summary>
	internal interface IOnlineOperationRemoteable
	{
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.SupportedTransfer> SupportedTransfers {get;}
		event DeviceStatusChangedEventHandlerRemoteable DeviceStatusChanged;
		/// <summary>
		/// Progress and completion callbacks are passed as caller-side holders, so the callee
		/// reaches back into the caller's domain through them instead of holding caller delegates
		/// directly.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginReadDataFromDevice(Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelReadDataFromDevice(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// Returns nothing; the End call is still needed to complete the operation started by
		/// BeginReadDataFromDevice.
		/// </summary>
		void EndReadDataFromDevice(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginWriteDataToDevice(Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelWriteDataToDevice(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		void EndWriteDataToDevice(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginReadDeviceStatus(Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		/// <summary>
		/// Unlike the read and write pairs, the device status operation has no Cancel member, so
		/// once begun it can only be completed through this End call.
		/// </summary>
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DeviceStatus> EndReadDeviceStatus(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	/// <summary>
	/// Queried with a type description before any static function object exists, which lets the
	/// caller learn the available functions for a type without creating an instance.
	/// </summary>
	internal interface IStaticFunctionInformationRemoteable
	{
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Functions.StaticFunctionInfo> GetStaticFunctions(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.TypeInfo> type);
	}

	/// <summary>
	/// Disposable because it holds a trace sink and a root path passed in Init; Init is expected
	/// before BeginExecute since it supplies the tag, path and trace level.
	/// </summary>
	internal interface IStaticFunctionRemoteable : IDisposable
	{
		/// <summary>
		/// The trace sink is passed as a remoteable interface rather than a carrier, so calls on it
		/// go back across the boundary to the caller's side.
		/// </summary>
		void Init(Carriers.Parameter.ParameterCarrier<System.Guid> staticFunctionTag, Carriers.Parameter.ParameterCarrier<string> dtmRootPath, ITraceRemoteable trace, Carriers.Parameter.ParameterCarrier<Fdt.Frame.TraceEventType> traceLevel);
		/// <summary>
		/// The function id selects which function to run and the argument list is wrapped as a
		/// whole, so the list crosses in one carrier rather than element by element.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginExecute(Carriers.Parameter.ParameterCarrier<int> functionId, Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.Functions.FunctionArgument>> parameters, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelExecute(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Functions.FunctionResult> EndExecute(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// Release has no Cancel member; once started it can only be finished with EndRelease.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginRelease(Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndRelease(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	/// <summary>
	/// Extends the general data contract with modification state and two change events that both
	/// originate inside the plug-in.
	/// </summary>
	internal interface IInstanceDataRemoteable : IDataRemoteable
	{
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DataAccess.ModificationInDtm> ModifiedInDtm {get;}
		event ModifiedInDtmChangedEventHandlerRemoteable ModifiedInDtmChanged;
		event DataInfoChangedEventHandlerRemoteable DataValueChanged;
	}

	/// <summary>
	/// Validate calls return a bool through their End member and leave the topology unchanged; the
	/// matching ChildAdded, ChildRepositioned and ChildRemoved calls report a change to the callee.
	/// </summary>
	internal interface ISubTopologyRemoteable
	{
		/// <summary>
		/// The predecessor tag fixes where the new child sits among its siblings, so adding and
		/// repositioning both carry it alongside the child's own tag.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginValidateAddChild(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.TypeInfo> typeInfo, Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTagOfPredecessor, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<bool> EndValidateAddChild(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginValidateRepositionChild(Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTagOfPredecessor, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<bool> EndValidateRepositionChild(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginChildAdded(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.TypeInfo> typeInfo, Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTagOfPredecessor, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndChildAdded(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginChildRepositioned(Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTagOfPredecessor, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndChildRepositioned(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// Removal needs only the child's tag, since no position is involved.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginValidateRemoveChild(Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<bool> EndValidateRemoveChild(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginChildRemoved(Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndChildRemoved(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// The End call returns an address list of the same element type as the one passed in, so
		/// the callee can hand back addresses as they were actually set.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginSetChildrenAddresses(Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Communication.DeviceAddressInfo>> addressList, Carriers.Parameter.ParameterCarrier<Cynorix.Communication.SetDeviceAddressMethod> setAddressMode, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Communication.DeviceAddressInfo>> EndSetChildrenAddresses(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IPortsRemoteable
	{
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginGetPortInfo(Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Network.PortInfo> EndGetPortInfo(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IReportingRemoteable
	{
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Reporting.ReportInfo> Reports {get;}
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginGenerateReport(Carriers.Parameter.ParameterCarrier<int> reportId, Carriers.Parameter.ParameterCarrier<System.Uri> directoryPath, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelGenerateReport(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.Parameter.ParameterCarrier<string> EndGenerateReport(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	/// <summary>
	/// Active protocols can be both read and assigned; address and network data are looked up per
	/// protocol id.
	/// </summary>
	internal interface INetworkDataRemoteable
	{
		Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Fdt.BusCategory>> ActiveProtocols {get;set;}
		event AddressInfoChangedEventHandlerRemoteable AddressInfoChanged;
		event NetworkDataInfoChangedEventHandlerRemoteable NetworkDataInfoChanged;
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Network.AddressInfo> GetAddressInfo(Carriers.Parameter.ParameterCarrier<System.Guid> protocolId);
		/// <summary>
		/// Takes the whole address info in one carrier, while the getter is keyed by protocol id.
		/// </summary>
		void SetAddressInfo(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Network.AddressInfo> deviceAddresses);
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Network.NetworkDataInfo> GetNetworkDataInfo(Carriers.Parameter.ParameterCarrier<System.Guid> protocolId);
		void SetNetworkData(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Network.NetworkData> networkData);
	}

	internal interface ISubscriptionRemoteable
	{
		/// <summary>
		/// Two separate callback holders are passed: subscriptionCallback carries subscription
		/// data, while callback signals completion of the initialization call itself.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginSubscriptionInitialization(Carriers.Parameter.ParameterCarrier<Cynorix.Communication.SubscribeRequest> request, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.SubscriptionCallback.CallerSubscriptionCallbackHolder subscriptionCallback, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<Cynorix.Communication.SubscribeResponse> EndSubscriptionInitialization(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginSubscriptionTermination(Carriers.Parameter.ParameterCarrier<Cynorix.Communication.UnsubscribeRequest> request, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<Cynorix.Communication.UnsubscribeResponse> EndSubscriptionTermination(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IScanningRemoteable
	{
		/// <summary>
		/// Progress here is typed with the scan result list, so partial results can be reported
		/// before EndScanRequest returns the final list.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginScanRequest(Carriers.Parameter.ParameterCarrier<Cynorix.Communication.ScanRequest> request, Carriers.FdtProgress.CallerFdtProgressCallbackHolder<Fdt.FdtList<Cynorix.Dtm.DeviceScanInfo>> progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelScanRequest(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DeviceScanInfo>> EndScanRequest(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IPhysicalTopologyRemoteable
	{
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginAddConnection(Carriers.Parameter.ParameterCarrier<Fdt.Frame.Connection> newConnection, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndAddConnection(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// Moving takes both the old and the new connection, so the callee can find the existing
		/// link and replace it in a single call.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginMoveConnection(Carriers.Parameter.ParameterCarrier<Fdt.Frame.Connection> oldConnection, Carriers.Parameter.ParameterCarrier<Fdt.Frame.Connection> newConnection, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndMoveConnection(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginRemoveConnection(Carriers.Parameter.ParameterCarrier<Fdt.Frame.Connection> oldConnection, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndRemoveConnection(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginGetConnections(Carriers.Parameter.ParameterCarrier<Fdt.Frame.TopologyNode> device, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Fdt.Frame.Connection>> EndGetConnections(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IProcessImageRemoteable
	{
		/// <summary>
		/// Bus master info can be read and assigned; the master id strings used by the process
		/// image calls select entries by master.
		/// </summary>
		Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.ProcessImage.BusMasterInfo>> BusMasterInfo {get;set;}
		event ProcessImageChangedEventHandlerRemoteable ProcessImageChanged;
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginGetProcessImageInfo(Carriers.Parameter.ParameterCarrier<string> masterId, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelGetProcessImageInfo(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.ProcessImage.ProcessImageInfo> EndGetProcessImageInfo(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// Synchronous, unlike the other process image calls; it carries only the signal id, the
		/// frame application tag and a lock flag.
		/// </summary>
		void SetIOSignalInfo(Carriers.Parameter.ParameterCarrier<string> id, Carriers.Parameter.ParameterCarrier<string> frameApplicationTag, Carriers.Parameter.ParameterCarrier<bool> isLocked);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginSetProcessImageInfo(Carriers.Parameter.ParameterCarrier<string> masterId, Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.ProcessImage.ProcessImageInfo> processImageDescription, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndSetProcessImageInfo(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	/// <summary>
	/// Returned by ShowProgress; disposing it is how the caller ends that progress display.
	/// </summary>
	internal interface IProgressUiRemoteable : IDisposable
	{
		void UpdateProgress(Carriers.Parameter.ParameterCarrier<Fdt.ProgressInfo> progressInfo);
	}

	internal interface IFrameUiRemoteable
	{
		/// <summary>
		/// Overloads add caption, buttons, icon and default result in that order, each as its own
		/// carrier, mirroring the WPF message box argument sequence.
		/// </summary>
		Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxResult> ShowMessageBox(Carriers.Parameter.ParameterCarrier<string> messageBoxText);
		Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxResult> ShowMessageBox(Carriers.Parameter.ParameterCarrier<string> messageBoxText, Carriers.Parameter.ParameterCarrier<string> caption);
		Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxResult> ShowMessageBox(Carriers.Parameter.ParameterCarrier<string> messageBoxText, Carriers.Parameter.ParameterCarrier<string> caption, Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxButton> button);
		Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxResult> ShowMessageBox(Carriers.Parameter.ParameterCarrier<string> messageBoxText, Carriers.Parameter.ParameterCarrier<string> caption, Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxButton> button, Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxImage> icon);
		Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxResult> ShowMessageBox(Carriers.Parameter.ParameterCarrier<string> messageBoxText, Carriers.Parameter.ParameterCarrier<string> caption, Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxButton> button, Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxImage> icon, Carriers.Parameter.ParameterCarrier<System.Windows.MessageBoxResult> defaultResult);
		/// <summary>
		/// The cancel handler is a caller-side holder, so a cancel request from the progress
		/// display calls back into the caller's domain.
		/// </summary>
		IProgressUiRemoteable ShowProgress(Carriers.Parameter.ParameterCarrier<string> message, Carriers.CancelEvent.CallerCancelEventHandlerHolder cancelCallback);
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginOpenDtmUi(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Functions.UiFunction> function, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndOpenDtmUi(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// A UI opened with BeginOpenDtmUi is closed by its InvokeId rather than by the async
		/// result carrier of the open call.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginCloseDtmUi(Carriers.Parameter.ParameterCarrier<Fdt.InvokeId> invokeId, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void EndCloseDtmUi(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// The modal variant returns a FunctionResult from its End call, while the non-modal open
		/// returns nothing.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginOpenDtmUiModal(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Functions.UiFunction> function, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Functions.FunctionResult> EndOpenDtmUiModal(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IHardwareInformationRemoteable
	{
		/// <summary>
		/// Scans for one protocol id and yields a single DeviceScanInfo, whereas BeginScanRequest
		/// yields a list.
		/// </summary>
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginHardwareScan(Carriers.Parameter.ParameterCarrier<System.Guid> protocolId, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelHardwareScan(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DeviceScanInfo> EndHardwareScan(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IStandardActionsRemoteable
	{
		Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.Ui.StandardActionItem>> ActionItemSet {get;}
		event StandardActionItemSetChangedHandlerRemoteable StandardActionItemSetChanged;
		/// <summary>
		/// Synchronous and returns nothing; the action is picked by id from the set exposed in
		/// ActionItemSet.
		/// </summary>
		void InvokeStandardAction(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Ui.StandardActionId> action);
	}

	/// <summary>
	/// Validation only reports a bool through the End call and can be cancelled while running.
	/// </summary>
	internal interface INetworkInfoValidationRemoteable
	{
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginValidateNetworkInfo(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Network.NetworkDataInfo> networkInfo, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelValidateNetworkInfo(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.Parameter.ParameterCarrier<bool> EndValidateNetworkInfo(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IProcessImageValidationRemoteable
	{
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginValidateProcessImage(Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.ProcessImage.ProcessImageInfo> processImageInfo, Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		void CancelValidateProcessImage(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		Carriers.Parameter.ParameterCarrier<bool> EndValidateProcessImage(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
	}

	internal interface IProcessDataRemoteable
	{
		event ProcessDataChangedEventHandlerRemoteable ProcessDataChanged;
		Carriers.AsyncResult.CalleAsyncResultCarrier BeginGetProcessData(Carriers.Parameter.ParameterCarrier<System.Guid> protocolId, Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, Carriers.Parameter.ParameterCarrier<object> asyncState);
		Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.IO.ProcessDataInfo> EndGetProcessData(Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
		/// <summary>
		/// Same shape as the process image SetIOSignalInfo plus a protocol id, because process data
		/// is keyed by protocol here.
		/// </summary>
		void SetIOSignalInfo(Carriers.Parameter.ParameterCarrier<System.Guid> protocolId, Carriers.Parameter.ParameterCarrier<string> id, Carriers.Parameter.ParameterCarrier<string> frameApplicationTag, Carriers.Parameter.ParameterCarrier<bool> isLocked);
	}
}
