using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.DataAccess;
using Fdt.Frame;
using Fdt.Frame.Storage;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.CloseMeRequest;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AbortCallback;
namespace AppDomainExtension {
 /// <summary>
/// Defines the overall available and general communication methods offered to the Information Communication Layer.
/// Used by all communication clients, i.e. EDDs, FF devices and gateways.
/// </summary>
internal interface ICommunicationRemoteable {
    /// <summary>
    /// Connect is the first step of a Begin/Cancel/End triad. The carrier returned here is the only
    /// handle that CancelConnect and EndConnect accept, so the caller must keep it until one of
    /// them is called. Every argument crosses the domain boundary inside a carrier or holder,
    /// including the opaque asyncState, which comes back through the async result rather than being
    /// read here.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginConnect(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Communication.ConnectRequest> request, AppDomainExtension.Carriers.AbortCallback.CallerAbortCallbackHolder abortCallback, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    /// <summary>
    /// Takes the carrier that BeginConnect returned; a carrier from a different Begin call does not
    /// identify this operation.
    /// </summary>
    void CancelConnect(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// Returns the ConnectResponse for the operation that the given carrier identifies. Call it
    /// exactly once per BeginConnect.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Communication.ConnectResponse> EndConnect(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// The communicationReference ties this batch of transactions to a connection opened through
    /// BeginConnect. The progress holder is typed with the same FdtList of TransactionResponse that
    /// EndCommunicationRequest returns, so partial results can be reported in the final result's
    /// shape.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginCommunicationRequest(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Communication.TransactionRequest>> request, AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> communicationReference, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder<Fdt.FdtList<Cynorix.Communication.TransactionResponse>> progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelCommunicationRequest(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Communication.TransactionResponse>> EndCommunicationRequest(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// Disconnect has no abort callback and no Cancel method, unlike Connect, so once it is begun
    /// the only way to finish it is EndDisconnect.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginDisconnect(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Communication.DisconnectRequest> request, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Communication.DisconnectResponse> EndDisconnect(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
}

/// <summary>
/// The interface has been added for comparison purposes of device data known in the host and the DTM
/// </summary>
internal interface IComparisonRemoteable {
    /// <summary>
    /// The dataset to compare against is passed as a remoteable reference, not a carrier. It
    /// therefore stays on the caller's side, and the callee reaches it across the boundary while
    /// the comparison runs.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginInstanceDataCompare(IDatasetRemoteable datasetToCompare, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelInstanceDataCompare(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Comparison.ComparisonResult> EndInstanceDataCompare(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// Device data comparison takes no input dataset; it compares against what the callee itself
    /// holds.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginDeviceDataCompare(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelDeviceDataCompare(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Comparison.ComparisonResult> EndDeviceDataCompare(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
}

internal interface ICustomConfigurationRemoteable {
    /// <summary>
    /// Neither operation in this interface offers a Cancel method or a progress holder, so a
    /// started call can only be completed with its End method.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginGetAllDataInfo(AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DataAccess.DataInfo> EndGetAllDataInfo(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// The list of ids names the data items to be made accessible. It is wrapped as one carrier, so
    /// the whole list is transferred in a single crossing.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginEnableParameters(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> accessibleDataItemIds, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void EndEnableParameters(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
}

/// <summary>
/// General interface for DTM data exchange for disjoint device data and instance data
/// </summary>
internal interface IDataRemoteable {
    /// <summary>
    /// The handler type is the remoteable delegate, not the Fdt one. Subscribers on the other side
    /// of the boundary are reached through it.
    /// </summary>
    event DataInfoChangedEventHandlerRemoteable DataInfoChanged;
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginGetDataInfo(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelGetDataInfo(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DataAccess.DataInfo> EndGetDataInfo(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// Reads are batched: one call carries many ReadRequest items. Progress reports the same
    /// ResponseInfo list type that EndRead returns, so callers can handle partial and final results
    /// alike.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginRead(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DataAccess.ReadRequest>> readRequests, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>> progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelRead(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>> EndRead(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// Writes follow the same batched Begin/Cancel/End shape as reads and report ResponseInfo
    /// entries for each request.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginWrite(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DataAccess.WriteRequest>> writeRequests, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>> progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelWrite(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DataAccess.ResponseInfo>> EndWrite(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
}

/// <summary>
/// Interface which represents a dictionary of data subsets (bulk- or instance data)
/// </summary>
internal interface IDataSubsetDictionaryRemoteable : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IDataSubsetRemoteable>>, System.Collections.IEnumerable {
    /// <summary>
    /// Get the indexed DataSubset
    /// </summary>
    IDataSubsetRemoteable this[string key] { get; }
    /// <summary>
    /// Adds a new DataSubset with the given Key
    /// </summary>
    IDataSubsetRemoteable Add(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> key, AppDomainExtension.Carriers.Parameter.ParameterCarrier<byte[]> data);
    /// <summary>
    /// Adds a new DataSubset with the given Key and Description
    /// </summary>
    IDataSubsetRemoteable Add(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> key, AppDomainExtension.Carriers.Parameter.ParameterCarrier<byte[]> data, AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> descriptor);
    /// <summary>
    /// Removes a DataSubset from the collection
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> Remove(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> key);
    /// <summary>
    /// Removes all DataSubsets from the collection
    /// </summary>
    void Clear();
    /// <summary>
    /// Determines whether a DataSubset with the given Key is present in the dictionary
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> ContainsKey(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> key);
    /// <summary>
    /// Returns the DataSubset with the given key, if present. Otherwise the method returns false.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> TryGetValue(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> key, out IDataSubsetRemoteable dataSubset);
}

/// <summary>
/// Represents a single data subset of device data or instance data.
/// </summary>
internal interface IDataSubsetRemoteable {
    /// <summary>
    /// Gets the Key  which identifies the dataSubset.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> Key { get; }
    /// <summary>
    /// Gets/sets the descriptor for the DataSubset.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> Descriptor { get; set; }
    /// <summary>
    /// Returns the data of the DataSubset
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<byte[]> ReadData();
    /// <summary>
    /// Writes the data part of the data subset.
    /// </summary>
    /// <param name="data"> the new data </param>
    void WriteData(AppDomainExtension.Carriers.Parameter.ParameterCarrier<byte[]> data);
}

/// <summary>
/// The Dataset class is used to transfer data sets with the information held in one DTM, e.g. for transferring
/// data between DTM instances.
/// </summary>
internal interface IDatasetRemoteable {
    /// <summary>
    /// Gets or sets the type id of the dataset
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> FormatId { get; set; }
    /// <summary>
    /// Returns a dictionary of DataSubsets of the instance data
    /// </summary>
    IDataSubsetDictionaryRemoteable InstanceData { get; }
    /// <summary>
    /// Returns a dictionary of DataSubsets of the bulk data
    /// </summary>
    IDataSubsetDictionaryRemoteable BulkData { get; }
    /// <summary>
    /// Occurs when the Dataset was filled with data to be transferred.
    /// Recipients must commit or close the transaction in order to avoid overlocking by the sender.
    /// The existence of the recipent to that event might be specified by the type of DTM. If no recipent exists, the transaction
    /// is automatically committed.
    /// </summary>
    event TransactionStartedEventHandlerRemoteable TransactionStarted;
    /// <summary>
    /// Occurs when the dataset has received new data being committed via transaction.commit
    /// </summary>
    event TransactionCommittedEventHandlerRemoteable TransactionCommitted;
    /// <summary>
    /// Occurs when the dataset has been closed and locked data is released
    /// </summary>
    event TransactionClosedEventHandlerRemoteable TransactionClosed;
    /// <summary>
    /// Starts a locked data transaction.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.Frame.Storage.LockResult> StartTransaction();
    /// <summary>
    /// Commits all Tagged data to the Dataset.
    /// </summary>
    void CommitTransaction();
    /// <summary>
    /// Signals the end of the current data transaction.
    /// </summary>
    /// <param name="commitData">Indicates whether changes should be committed to the dataset.</param>
    void CloseTransaction(AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> commitData);
}

/// <summary>
/// Extends the general data interface with modification state and its change event, which are
/// specific to device data.
/// </summary>
internal interface IDeviceDataRemoteable : AppDomainExtension.IDataRemoteable {
    /// <summary>
    /// Reading this property crosses the domain boundary each time, and the value comes back
    /// wrapped in a new carrier.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DataAccess.ModificationInDevice> ModifiedInDevice { get; }
    event ModifiedInDeviceChangedEventHandlerRemoteable ModifiedInDeviceChanged;
}

/// <summary>
/// The Interface IDtmInformation provides access to general type related information of a DTM
/// </summary>
internal interface IDtmInfoBuilderRemoteable : AppDomainExtension.IDtmInformationRemoteable, System.IDisposable {
    /// <summary>
    /// Static function information is exposed as a remoteable reference, so it stays in the domain
    /// where it was built.
    /// </summary>
    AppDomainExtension.IStaticFunctionInformationRemoteable StaticFunctions { get; }
    /// <summary>
    /// Init receives a trace remoteable rather than a full frame, so the info builder can log but
    /// has no other frame services.
    /// </summary>
    void Init(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> dtmRootPath, AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> dtmInitData, AppDomainExtension.ITraceRemoteable trace);
}

/// <summary>
/// The Interface IDtmInformation provides access to general type related information of a DTM
/// </summary>
internal interface IDtmInformationRemoteable {
    /// <summary>
    /// Unlike supported types, DtmInfo is returned synchronously.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DtmInfo> GetDtmInfo();
    /// <summary>
    /// Supported types are fetched asynchronously and cannot be cancelled, because this interface
    /// has no Cancel method for them.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginGetSupportedTypes(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.TypeInfo>> EndGetSupportedTypes(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// The device identification is looked up per type id and bus category, both wrapped in
    /// carriers.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DeviceIdentInfo>> GetDeviceIdentInfo(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> typeId, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.BusCategory> busCategory);
    /// <summary>
    /// Icons and bitmaps come back inside carriers. System.Drawing images are disposable, so the
    /// receiver owns the returned instance.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Drawing.Icon> GetFdtIcon(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> id);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Drawing.Bitmap> GetFdtBitmap(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> id);
}

/// <summary>
/// This interface provides the support for the exchange of messages with the acconpanying DTM.
/// Requests for such accompanying DTMs can be send from each individual DTM.
/// </summary>
internal interface IDtmMessagingRemoteable {
    /// <summary>
    /// Provides the first private message category supported by the DTM (dtmMessageCategoryID >= firstPrivateMessageID).
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DtmMessageTypes> PrivateMessageTypes { get; }
    /// <summary>
    /// Message batches mirror the UI messaging interface: requests and responses are FdtList
    /// values, and progress uses the response list type.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginSendMessages(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>> requests, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelSendMessages(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> EndSendMessages(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
}

/// <summary>
/// The proxy exposes the sub-interfaces as remoteable references. Each property read returns a
/// reference into the other domain, not a copy.
/// </summary>
internal interface IDtmProxyRemoteable : System.IDisposable {
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> DtmSystemTag { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> DtmSystemGuiLabel { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.TypeInfo> DtmType { get; }
    AppDomainExtension.IInstanceDataRemoteable InstanceData { get; }
    AppDomainExtension.IDeviceDataRemoteable DeviceData { get; }
    AppDomainExtension.INetworkDataRemoteable NetworkData { get; }
    AppDomainExtension.IProcessDataRemoteable ProcessData { get; }
    AppDomainExtension.IHardwareInformationRemoteable HardwareInformation { get; }
    AppDomainExtension.IComparisonRemoteable Comparison { get; }
    AppDomainExtension.IReportingRemoteable Reporting { get; }
    AppDomainExtension.IPortsRemoteable Ports { get; }
    AppDomainExtension.IDtmMessagingRemoteable DtmMessaging { get; }
    /// <summary>
    /// A role-scoped view is obtained per role id. The returned object is disposable, and releasing
    /// it is the caller's responsibility.
    /// </summary>
    AppDomainExtension.IDtmProxyRoleAccessRemoteable GetDtmProxyRoleAccess(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> roleId);
}

/// <summary>
/// General interface for role access DTM data exchange for disjoint device data and instance data
/// </summary>
internal interface IDtmProxyRoleAccessRemoteable : System.IDisposable {
    /// <summary>
    /// This role view exposes only data, comparison and reporting, which is a narrower surface than
    /// the full proxy.
    /// </summary>
    AppDomainExtension.IDeviceDataRemoteable DeviceData { get; }
    AppDomainExtension.IInstanceDataRemoteable InstanceData { get; }
    AppDomainExtension.INetworkDataRemoteable NetworkData { get; }
    AppDomainExtension.IProcessDataRemoteable ProcessData { get; }
    AppDomainExtension.IComparisonRemoteable Comparison { get; }
    AppDomainExtension.IReportingRemoteable Reporting { get; }
}

/// <summary>
/// The main DTM contract. Sub-interfaces are returned as remoteable references, and plain values
/// are returned in carriers.
/// </summary>
internal interface IDtmRemoteable : System.IDisposable {
    AppDomainExtension.IDtmInformationRemoteable DtmInformation { get; }
    AppDomainExtension.IDtmUiMessagingRemoteable DtmUiMessaging { get; }
    AppDomainExtension.IHardwareInformationRemoteable HardwareInformation { get; }
    AppDomainExtension.IOnlineOperationRemoteable OnlineOperations { get; }
    AppDomainExtension.IChannelsRemoteable Channels { get; }
    AppDomainExtension.IDeviceDataRemoteable DeviceData { get; }
    AppDomainExtension.IInstanceDataRemoteable InstanceData { get; }
    AppDomainExtension.IFunctionRemoteable Functions { get; }
    AppDomainExtension.ICommandFunctionRemoteable CommandFunction { get; }
    AppDomainExtension.INetworkDataRemoteable NetworkData { get; }
    AppDomainExtension.IProcessDataRemoteable ProcessData { get; }
    AppDomainExtension.IProcessImageRemoteable ProcessImage { get; }
    AppDomainExtension.IChildDtmEventsRemoteable ChildDtmEvents { get; }
    AppDomainExtension.IComparisonRemoteable Comparison { get; }
    AppDomainExtension.IReportingRemoteable Reporting { get; }
    AppDomainExtension.INetworkInfoValidationRemoteable NetworkInfoValidation { get; }
    AppDomainExtension.IPortsRemoteable Ports { get; }
    AppDomainExtension.IDtmMessagingRemoteable DtmMessaging { get; }
    AppDomainExtension.IInstanceCustomConfigurationRemoteable InstanceCustomConfiguration { get; }
    AppDomainExtension.IDeviceCustomConfigurationRemoteable DeviceCustomConfiguration { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Version> FdtVersion { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> DtmSystemTag { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> DtmSystemGuiLabel { get; set; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.TypeInfo> ActiveType { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.Frame.TraceEventType> TraceLevel { get; set; }
    event ActiveTypeChangedEventHandlerRemoteable ActiveTypeChanged;
    event OnlineStateChangedEventHandlerRemoteable OnlineStateChanged;
    event DeviceTypeCheckFinishedEventHandlerRemoteable DeviceTypeCheckFinished;
    event CommunicationInProgressChangedEventHandlerRemoteable CommunicationInProgressChanged;
    /// <summary>
    /// Init hands over the frame as a remoteable reference. The DTM calls back into the host's
    /// domain through it.
    /// </summary>
    void Init(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> dtmRootPath, AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> dtmInitData, AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> dtmSystemTag, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.UserInfo> userInfo, AppDomainExtension.IFrameRemoteable frame);
    /// <summary>
    /// InitData starts from a type id. LoadData instead restores a stored dataset, optionally a
    /// cloned one with a changed child topology.
    /// </summary>
    void InitData(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> typeId, AppDomainExtension.IDatasetRemoteable dataset);
    void LoadData(AppDomainExtension.IDatasetRemoteable dataset, AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> isCloned, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Fdt.Frame.ChangedTopologyNodes>> newChildTopology);
    /// <summary>
    /// This overload switches to a new type id while loading the dataset.
    /// </summary>
    void LoadData(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> newTypeId, AppDomainExtension.IDatasetRemoteable dataset);
    /// <summary>
    /// Configuration has no Cancel method; EndConfiguration must be called with the returned
    /// carrier.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginConfiguration(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void EndConfiguration(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    void Run();
    /// <summary>
    /// The parent channel is passed as a remoteable proxy together with the connect mode.
    /// DisableCommunication takes no arguments.
    /// </summary>
    void EnableCommunication(AppDomainExtension.ICommunicationChannelProxyRemoteable parentCommunicationChannel, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.ConnectMode> onlineConnectMode);
    void DisableCommunication();
    /// <summary>
    /// Stopping communication is asynchronous and separate from DisableCommunication.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginStopCommunication(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void EndStopCommunication(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// The deleteInstance flag tells release whether the instance is to be deleted as well. Release
    /// cannot be cancelled once begun.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginRelease(AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> deleteInstance, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void EndRelease(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// Returns a role-scoped, disposable view for the given role id. Dispose it when it is no
    /// longer needed.
    /// </summary>
    AppDomainExtension.IDtmRoleAccessRemoteable GetDtmRoleAccess(AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> roleId);
}

/// <summary>
/// General interface for role acess DTM data exchange for disjoint device data and instance data
/// </summary>
internal interface IDtmRoleAccessRemoteable : System.IDisposable {
    /// <summary>
    /// The role view adds function and command access compared with the proxy role view.
    /// </summary>
    AppDomainExtension.IDeviceDataRemoteable DeviceData { get; }
    AppDomainExtension.IInstanceDataRemoteable InstanceData { get; }
    AppDomainExtension.IFunctionRemoteable Functions { get; }
    AppDomainExtension.ICommandFunctionRemoteable CommandFunction { get; }
    AppDomainExtension.INetworkDataRemoteable NetworkData { get; }
    AppDomainExtension.IProcessDataRemoteable ProcessData { get; }
    AppDomainExtension.IComparisonRemoteable Comparison { get; }
    AppDomainExtension.IReportingRemoteable Reporting { get; }
}

/// <summary>
/// Provides FDT-conform access to user interfaces of DTMs on client-side.
/// </summary>
internal interface IDtmUiControlFunctionRemoteable : AppDomainExtension.IDtmUiFunctionRemoteable, System.IDisposable {
    /// <summary>
    /// The control is returned as a plain object, not as a carrier or remoteable. The caller has to
    /// handle it according to its actual runtime type.
    /// </summary>
    object CreateControl();
    /// <summary>
    /// Signals to the callee that the control created by CreateControl has been loaded.
    /// </summary>
    void ControlLoaded();
}

/// <summary>
/// This interface provides functions for element for element manipulation within the device network.
/// </summary>
internal interface IDtmUiFunctionNonModalRemoteable : AppDomainExtension.IDtmUiControlFunctionRemoteable, AppDomainExtension.IDtmUiFunctionRemoteable, System.IDisposable {
    /// <summary>
    /// These state values are read through carriers, and the matching events report when they
    /// change.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Ui.UiOperationMode> OperationMode { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Ui.ParametersSummaryState> CurrentParameterSummaryState { get; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Ui.DataSource> CurrentDataSource { get; }
    /// <summary>
    /// Custom and standard actions are remoteable references into the UI function's domain.
    /// </summary>
    AppDomainExtension.IApplicationSpecificActionsRemoteable CustomActions { get; }
    AppDomainExtension.IStandardActionsRemoteable StandardActions { get; }
    event DataSourceChangedHandlerRemoteable DataSourceChanged;
    event ParametersSummaryStateChangedHandlerRemoteable ParametersSummaryStateChanged;
    event ServiceModeActiveChangedHandlerRemoteable ServiceModeActiveChanged;
}

/// <summary>
/// Provides FDT-conform access to user interfaces of DTMs on client-side.
/// </summary>
internal interface IDtmUiFunctionRemoteable : System.IDisposable {
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> DtmSystemGuiLabel { get; set; }
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.Frame.TraceEventType> TraceLevel { get; set; }
    /// <summary>
    /// BeginInit bundles every input a UI function needs into a single crossing. The close-me
    /// callback holder lets the function ask the host to close it, and invokeId identifies this
    /// invocation.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginInit(AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> dtmRootPath, AppDomainExtension.Carriers.Parameter.ParameterCarrier<int> functionId, AppDomainExtension.Carriers.Parameter.ParameterCarrier<string> initData, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.TypeInfo> dtmTypeInfo, AppDomainExtension.IDtmUiMessagingRemoteable dtmUiMessaging, AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.UserInfo> userInfo, AppDomainExtension.IFrameRemoteable frame, AppDomainExtension.Carriers.CloseMeRequest.CallerCloseMeRequestCallbackHolder closeMeRequestCallback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Guid> invokeId, AppDomainExtension.Carriers.Parameter.ParameterCarrier<bool> showIdentificationArea, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void EndInit(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    /// <summary>
    /// Closing is asynchronous. EndClose returns the FunctionResult for the given carrier.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginClose(AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.Functions.FunctionResult> EndClose(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
}

/// <summary>
/// The transaction events here use the same handler types as the dataset's transaction events.
/// </summary>
internal interface IDtmUiMessagingRemoteable {
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Cynorix.Dtm.DtmMessageTypes> UiMessageTypes { get; }
    event TransactionStartedEventHandlerRemoteable TransactionStarted;
    event TransactionCommittedEventHandlerRemoteable TransactionCommitted;
    event TransactionClosedEventHandlerRemoteable TransactionClosed;
    event DtmUiEventOccuredEventHandlerRemoteable DtmSpecificEventOccured;
    /// <summary>
    /// Sends a batch of UI messages and returns responses in the same list type that progress
    /// reports.
    /// </summary>
    AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier BeginSendMessages(AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DtmRequestMessage>> requests, AppDomainExtension.Carriers.FdtProgress.CallerFdtProgressCallbackHolder<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> progress, AppDomainExtension.Carriers.AsyncCallback.CallerAsyncCallbackHolder callback, AppDomainExtension.Carriers.Parameter.ParameterCarrier<object> asyncState);
    void CancelSendMessages(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DtmResponseMessage>> EndSendMessages(AppDomainExtension.Carriers.AsyncResult.CalleAsyncResultCarrier asyncResult);
}

/// <summary>
/// Interface used for services provided by every FDT client application
/// </summary>
internal interface IFrameRemoteable {
    /// <summary>
    /// Frame services are exposed as remoteable references, so the DTM side calls back into the
    /// host for UI, topology, trace and audit trail.
    /// </summary>
    AppDomainExtension.IFrameUiRemoteable FrameUi { get; }
    AppDomainExtension.ITopologyRemoteable Topology { get; }
    AppDomainExtension.ITraceRemoteable Trace { get; }
    AppDomainExtension.IAuditTrailRemoteable AuditTrail { get; }
    AppDomainExtension.IProcessImageValidationRemoteable ProcessImageValidation { get; }
    AppDomainExtension.IPhysicalTopologyRemoteable PhysicalTopology { get; }
    /// <summary>
    /// The frame's FDT version is returned in a carrier, in the same form as the DTM's own
    /// FdtVersion.
    /// </summary>
    AppDomainExtension.Carriers.Parameter.ParameterCarrier<System.Version> FdtVersion { get; }
}
}
