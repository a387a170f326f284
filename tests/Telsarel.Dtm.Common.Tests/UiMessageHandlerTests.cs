/*
 * Runs the UI message handlers that MessageHandlerFactoryBase creates for function ids 8 and 10.
 * The device model takes its offline dataset from SpeedOfflineDataset and its online dataset from
 * LockOnlineDataset. Identification writes the ids of whatever parameter access it is given into
 * DeviceName, which lets each test see which dataset a handler used for the initialise response.
 * Device records the parameter ids it is asked to read. Process drives a handler through a
 * synchronous operation and returns its responses as a list that the tests read by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm;
using Fdt;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Messages;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;
using Xunit;
using DataSource = SydaRio.DtmManager.ParameterExposure.DataSource;
using TypeConfiguration = Cynorix.Dtm.CommonComponent.Contract.Configuration.TypeConfiguration;

namespace Telsarel.Dtm.Common.Tests
{
    /// <summary>The UI message handlers the synchronous device model's handler factory hands out.</summary>
    public class UiMessageHandlerTests
    {
        private class SpeedDeviceModel : BusinessLogic.DeviceModelBase
        {
            protected override void CreatePorts() { }

            protected override void CreateUiAdapter() { }

            protected override void CreateOfflineDataset() { SetOfflineDataset(new SpeedOfflineDataset()); }

            protected override void CreateOnlineDataset() { SetOnlineDataset(new LockOnlineDataset()); }

            protected override void CreateParameterExposureObjects() { }

            protected override void CreateCommunicationObjects() { }

            protected override void CreateCommandFunctions() { }

            protected override void InitializeFunctionInfo() { }
        }

        /// <summary>
        /// Requires only Lock, so a handler that reads identification data from the device should
        /// ask for that id alone.
        /// </summary>
        private class Identification : IIdentificationDataService
        {
            public IEnumerable<string> RequiredParameters => new[] { "Lock" };

            /// <summary>
            /// DeviceName becomes the comma-joined ids of all parameters in the given access, e.g.
            /// "Lock" when the access holds just that one parameter.
            /// </summary>
            public IdentificationData GetIdentificationData(IParameterAccess parameterAccess) =>
                new IdentificationData { DeviceName = string.Join(",", parameterAccess.AllParameters.Select(parameter => parameter.Id)) };
        }

        private class Device : IDeviceCommunication
        {
            public readonly List<string> Read = new List<string>();

            public IEnumerable<string> ReadParametersFromDevice(IEnumerable<string> parameterIds)
            {
                // Every requested id is kept in Read, in request order, and all of them are
                // returned as read.
                Read.AddRange(parameterIds);
                return parameterIds;
            }

            public IEnumerable<string> WriteParametersToDevice(IList<ParameterDescription> parameterDescriptions, ResourceToken description) => new string[0];

            public void HandleChangedParameters(IList<string> changedParameterIds, IWorkingCopy changedWorkingCopy, ResourceToken description) { }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh aggregator,
        /// device log and factory.
        /// </summary>
        private readonly EventAggregator _aggregator = new EventAggregator();
        private readonly Device _device = new Device();
        private readonly MessageHandlerFactoryBase _factory;

        public UiMessageHandlerTests()
        {
            var deviceModel = new SpeedDeviceModel();
            var deviceType = new TypeConfiguration(new IdentityInfo(Guid.NewGuid().ToString(), "Device", "Vendor", "1.0"), new DatasetFormatId(Guid.NewGuid()), new FdtList<BusCategory>());
            deviceModel.Initialize(new DtmComponent(new DtmRuntimeInformation(Guid.NewGuid(), "Device", deviceType), null, null), DatasetState.NewInstance, null, null);
            // The factory is given the model, the Device, the Identification service and the
            // aggregator; the last argument is null.
            _factory = new MessageHandlerFactoryBase(deviceModel, _device, new Identification(), _aggregator, null);
        }

        private static List<DtmResponseMessage> Process(UiMessageHandlerBase handler, params DtmRequestMessage[] requests)
        {
            // The handler's DoProcessMessages runs inside a ManualDtmOperation with all requests
            // in one batch. The controller starts it synchronously, so GetResult can be read
            // straight after Start.
            var operation = new ManualDtmOperation<IEnumerable<DtmResponseMessage>>("UiMessages", (op, token) => handler.DoProcessMessages(op, token, requests, null), null, null);
            new DtmOperationController().Start(operation, DtmOperationExecutionType.Synchronous);
            return operation.GetResult().ToList();
        }

        /// <summary>
        /// Each test's first request: block mode, en-US culture and an empty invoke id.
        /// </summary>
        private static InitializeDtmUiRequest Init() => new InitializeDtmUiRequest(Guid.Empty) { OperationMode = OperationMode.BlockMode, CultureName = "en-US" };

        [Fact]
        public void OfflineUiInitGivesTheIdentificationAndApplyAnnouncesAnOfflineChange()
        {
            var sources = new List<DataSource>();
            _aggregator.ParameterChanged += (sender, e) => sources.Add(e.DataSource);

            // One batch: initialise, then apply changes; responses[0] and responses[1] answer them
            // in that order.
            var responses = Process(_factory.CreateMessageHandler(8), Init(), new ApplyChangesRequest(Guid.Empty) { Apply = true });

            Assert.Contains("Speed", ((ExtendedInitializeDtmUiResponse)responses[0]).IdentificationData.DeviceName.Split(','));
            Assert.IsType<ApplyChangesResponse>(responses[1]);
            // Applying raises exactly one ParameterChanged, and its source is the offline dataset.
            Assert.Equal(DataSource.Offline, Assert.Single(sources));
        }

        [Fact]
        public void OnlineUiInitReadsTheIdentificationParametersFromTheDevice()
        {
            var responses = Process(_factory.CreateMessageHandler(10), Init());

            // The handler for id 10 reads exactly the identification service's required parameters
            // from the device, and no others.
            Assert.Equal(new[] { "Lock" }, _device.Read);
            Assert.Equal("Lock", ((ExtendedInitializeDtmUiResponse)responses[0]).IdentificationData.DeviceName);
        }
    }
}
