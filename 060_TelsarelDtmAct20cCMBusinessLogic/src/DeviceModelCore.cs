/*
 * Builds and wires the whole device model for one DTM instance in a single Initialize call. The
 * active device type selects the dependency, scaling and validation facades and the dataset format
 * id. The offline model is either saved into a new FDT dataset or loaded from an existing one,
 * while the online model starts empty; both get the DeviceTag length limit and run all their
 * rules. One communication controller object then serves as both the internal communication and
 * the controller. The locking, sync, cyclic update and message handler services are built on it
 * and on the shared event aggregator, so every property stays null until Initialize has returned.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using Fdt.Frame.Storage;
using SydaRio.DtmManager;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Core;
using Nito.AsyncEx;
using Telsarel.CANopen.DataTypes;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.CANopen.DataTypes.Dtm.Network;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Communication;
using Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Telsarel.Dtm.Act20cCM.BusinessLogic.Model;
using Telsarel.Dtm.Act20cCM.Configuration;


namespace Telsarel.Dtm.Act20cCM.BusinessLogic
{
	/// <summary>
	/// Acts as main entry point to initialize all components.
	/// </summary>
	internal sealed class DeviceModelCore
	{
		internal const string OfflineDataIsInSyncParameterId = "OfflineDataIsInSyncParameterId";


		public IEventAggregator EventAggregator { get; private set; }

		public ISyncServiceAsync SyncService { get; private set; }

		public OfflineParameterModel OfflineDataset { get; private set; }

		public OnlineParameterModel OnlineDataset { get; private set; }

		public IDeviceCommunicationAsync DeviceCommunication { get; private set; }

		public IUiMessageHandlerFactory MessageHandlerFactory { get; private set; }

		public IDeviceModelDefinition DeviceModelDefinition { get; private set; }

		public IInternalCommunicationAsync<CanOpenTransactionRequest, CanOpenTransactionResponse> InternalCommunication { get; private set; }

		public ILockingService<CanOpenTransactionRequest, CanOpenTransactionResponse> LockingService { get; private set; }

		public ICommunicationControllerAsync CommunicationController { get; private set; }


		/// <summary>
		/// Everything is built in dependency order. The models come before communication, and
		/// communication comes before the locking and sync services that take it, so moving a step
		/// up breaks the arguments of a later one.
		/// </summary>
		public void Initialize(
			IDtmComponentAsync dtmComponent,
			DatasetState datasetState,
			Func<IInstanceDataAsync> instanceDataGetter,
			Func<INetworkData> networkDataGetter,
			Fdt.UserInfo.UserLevel userLevel,
			Func<IDeviceDataAsync> deviceDataGetter,
			Guid dtmSystemTag)
		{
			var activeDeviceType = dtmComponent.RuntimeInformation.ActiveDeviceType;

			var dependencyImplementationCore = new DependencyImplementationCore();
			var scalingFacade = new ScalingDependenciesFacade(activeDeviceType);
			var dependencyFacade = new CmDependencyImplementationFacade(
				dependencyImplementationCore,
				scalingFacade);

			DeviceModelDefinition = new DeviceModelDefinition(
				dependencyFacade,
				scalingFacade,
				new ValidationFacade(new ValidationImplementation()),
				activeDeviceType
			);

			var dataset = dtmComponent.Dataset;

			// Only a new dataset gets a format id; an existing one keeps its stored id.
			// GetDatasetFormatId throws NotSupportedException for a device type other than the
			// three it knows, so Initialize stops here for a new dataset of any other type.
			if (datasetState == DatasetState.New)
			{
				dataset.StartTransaction();
				dataset.FormatId = GetDatasetFormatId(activeDeviceType);
				dataset.CloseTransaction(true);
			}

			EventAggregator = new EventAggregator();

			OfflineDataset = CreateOfflineDataset(
				datasetState,
				DeviceModelDefinition,
				dataset,
				activeDeviceType);

			OnlineDataset = CreateOnlineDataset(DeviceModelDefinition);

			// The same bus mappings instance goes to the bus mapping model, the locking service
			// and the message handler factory, so all of them share one mapping setup.
			IBusMappings busMappings = new BusMappings();
			var busMappingModel = new CanOpenBusMappingModel(busMappings);
			busMappingModel.SetupBusMapping();

			var deviceTypeTester = new DeviceTypeTester(OfflineDataset, OnlineDataset, EventAggregator, busMappingModel, activeDeviceType, dtmComponent);
			DeviceCommunication = new CmDeviceCommunication(dtmComponent.Logger, OnlineDataset, busMappingModel);

			// The address is passed as a delegate, so the network data is read each time the
			// controller asks for it, not once here.
			var canOpenCommunication = new CmCommunicationControllerAsync(
				dtmComponent,
				deviceTypeTester,
				() => GetAddress(networkDataGetter),
				EventAggregator);

			// Both properties refer to the same object, which implements both interfaces.
			InternalCommunication = canOpenCommunication;
			CommunicationController = canOpenCommunication;

			LockingService = new CmLockingService(busMappings, InternalCommunication, EventAggregator, OnlineDataset, dtmComponent.Logger);

			SyncService = new CmSyncService(
				dtmComponent,
				LockingService,
				OnlineDataset,
				OfflineDataset,
				EventAggregator,
				DeviceCommunication,
				InternalCommunication);

			var identificationDataService = new IdentificationDataService();
			var resourceProvider = new ResourceProvider();
			// The cyclic update controller wraps a fresh online update service built on the same
			// communication objects and the same event aggregator, and it is handed only to the
			// message handler factory.
			var cyclicUpdatesController = new CyclicUpdatesControllerAsync(new CmOnlineDataUpdateService(
				InternalCommunication,
				DeviceCommunication,
				EventAggregator,
				dtmComponent.Logger));
			MessageHandlerFactory = new CmMessageHandlerFactory(instanceDataGetter, dtmComponent, OfflineDataset,
				SyncService, EventAggregator, InternalCommunication, identificationDataService, resourceProvider,
				DeviceCommunication, OnlineDataset, cyclicUpdatesController, LockingService, deviceDataGetter, busMappings);
		}

		/// <summary>
		/// Maps each of the three known device types to its fixed format id. Any other type throws
		/// NotSupportedException.
		/// </summary>
		private static Guid GetDatasetFormatId(Guid activeDeviceType)
		{
			string datasetFormatId;

			if (activeDeviceType == Constants.Cmt10DeviceTypeId)
			{
				datasetFormatId = "f932766f-fc8d-492c-b62a-f7bbbc2bb17c";
			}
			else if (activeDeviceType == Constants.Cml10DeviceTypeId)
			{
				datasetFormatId = "8e08210a-210c-4576-b7b1-ba34bb34bd38";
			}
			else if (activeDeviceType == Constants.Cmt60DeviceTypeId)
			{
				datasetFormatId = "65A998FA-67C3-4A27-B9A2-0C1BC06CC627";
			}
			else
			{
				throw new NotSupportedException("Unknown device type");
			}

			return new Guid(datasetFormatId);
		}

		public Task ReleaseAsync(bool deleteInstance, IProgress<ProgressInfo> progress)
		{
			return Task.CompletedTask;
		}

		private static CmOfflineDataset CreateOfflineDataset(
			DatasetState datasetState,
			IDeviceModelDefinition deviceModelDefinition,
			IDataset dataset,
			Guid activeDeviceType)
		{
			var offlineDataset = new CmOfflineDataset(deviceModelDefinition);

			IParameterAccess parameterAccess = offlineDataset.ParameterAccess;

			// Runs before Save or Load, so the DeviceTag length limit is in place on both paths.
			ModifyParameterModel(parameterAccess);

			if (datasetState == DatasetState.New)
			{
				offlineDataset.Save(dataset, true);
			}
			else
			{
				offlineDataset.Load(dataset);
				// After loading, the order number is set from the active device type, which
				// replaces whatever value the dataset held.
				parameterAccess.SetParameterValue<string>("OrderNumber", OrderNumbers.GetOrderNumber(activeDeviceType));
			}

			// The rules start switched off; running them all once gives the scaled values, which are
			// not stored, and the validation state.
			offlineDataset.EnableRules(EnableRulesFlags.Enable | EnableRulesFlags.ExecuteAll);

			return offlineDataset;
		}

		private static CmOnlineDataset CreateOnlineDataset(
			IDeviceModelDefinition deviceModelDefinition)
		{
			var onlineDataset = new CmOnlineDataset(deviceModelDefinition);

			ModifyParameterModel(onlineDataset.ParameterAccess);
			// The online model gets the same DeviceTag change and the same full rule run as the
			// offline model, but it is neither loaded nor saved.
			onlineDataset.EnableRules(EnableRulesFlags.Enable | EnableRulesFlags.ExecuteAll);

			return onlineDataset;
		}

		private static void ModifyParameterModel(IParameterAccess parameterAccess)
		{
			// The cast expects the parameter to be a ParameterCore; any other type throws
			// InvalidCastException.
			var deviceTagParameter = (ParameterCore)parameterAccess.GetParameter("DeviceTag");
			deviceTagParameter.SetProperty<uint>(PropertyIds.MaximumLength, Constants.MaximumDeviceTagLength);
		}

		private static CanOpenDeviceAddress GetAddress(Func<INetworkData> networkDataGetter)
		{
			// Takes the first CANopen device address from the network data. First throws
			// InvalidOperationException when the list is empty, and Cast throws
			// InvalidCastException for an entry of another address type.
			return networkDataGetter.Invoke()
				.GetAddressInfo(CanOpenInfo.ProtocolGuid)
				.DeviceAddresses
				.Cast<DeviceAddress<CanOpenDeviceAddress>>()
				.First()
				.ProtocolSpecificDeviceAddress;
		}
	}
}
