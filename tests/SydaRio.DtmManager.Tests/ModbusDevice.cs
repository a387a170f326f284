/*
 * Builds a test device model whose online data comes from an in-memory Modbus slave.
 * `ModbusDeviceModel.Online` wraps a `ModbusSlave` in a `ParentChannel` and passes it to
 * `Initialize`, then starts communication. After that, reads of Temperature and Setpoint become
 * holding-register requests at addresses 10 and 11 (set up by `TestRegisterMapping`), and the
 * slave answers them at once. The provider reports every device type check as identical. The
 * network data exposes one Modbus TCP address under a fixed protocol id, and the UI connector
 * picks an offline or online message handler by function id.
 */
using System;
using System.Threading.Tasks;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using System.Collections.Generic;
using Fdt;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Modbus;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.ParameterExposure;

namespace SydaRio.DtmManager.Tests
{
    /// <summary>The parent channel of a DTM, reaching a <see cref="ModbusSlave"/> directly.</summary>
    internal class ParentChannel : IParentCommunicationChannel, IParentCommunication
    {
        /// <summary>
        /// The memory every communication request is answered from; the test holds the same object,
        /// so values it puts in the slave's registers come back as device values.
        /// </summary>
        private readonly ModbusSlave _slave;
        private readonly bool _refuseConnect;

        /// <param name="refuseConnect">Refuses every connect at once, calling back on the caller's thread inside BeginConnect.</param>
        public ParentChannel(ModbusSlave slave, bool refuseConnect = false)
        {
            _slave = slave;
            _refuseConnect = refuseConnect;
        }

        public IParentCommunication Communication
        {
            get { return this; }
        }

        public Cynorix.Communication.IScanning Scanning => null;

        public System.Collections.Generic.IEnumerable<Fdt.BusCategory> SupportedProtocols => new Fdt.BusCategory[0];

        public bool UseSequentialCommunication { get; set; }

        /// <summary>Completes at once; the callback runs afterwards on another thread, as a channel's would.</summary>
        private static IAsyncResult Done<T>(T result, AsyncCallback callback, object asyncState)
        {
            // Passing asyncState to the constructor makes it the returned task's AsyncState, as
            // callers of the Begin/End pattern expect from an IAsyncResult.
            var completion = new TaskCompletionSource<T>(asyncState);
            completion.SetResult(result);
            if (callback != null)
            {
                // The task is already complete, so an End call made inside the callback returns
                // the result at once instead of blocking.
                Task.Run(() => callback(completion.Task));
            }
            // The `Task<T>` itself is the IAsyncResult; each End method casts it back to `Task<T>`
            // and reads Result, so only values returned by these Begin methods can be passed to
            // them.
            return completion.Task;
        }

        public IAsyncResult BeginConnect(ConnectRequest request, AbortCallback abortCallback, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (_refuseConnect)
            {
                // The refused task holds the exception, so EndConnect's Result throws an
                // AggregateException wrapping the InvalidOperationException.
                var refused = new TaskCompletionSource<ConnectResponse>(asyncState);
                refused.SetException(new InvalidOperationException("Connection refused."));
                if (callback != null)
                {
                    // Unlike Done, this callback runs synchronously, before BeginConnect returns.
                    callback(refused.Task);
                }
                return refused.Task;
            }
            // Each connect gets a fresh Guid as its communication reference;
            // BeginCommunicationRequest ignores the reference, so any value works.
            return Done(new ConnectResponse { CommunicationReference = Guid.NewGuid() }, callback, asyncState);
        }

        /// <summary>
        /// Every Begin call has already completed when it returns, so there is nothing left to
        /// cancel.
        /// </summary>
        public void CancelConnect(IAsyncResult asyncResult) { }

        public ConnectResponse EndConnect(IAsyncResult asyncResult) { return ((Task<ConnectResponse>)asyncResult).Result; }

        public IAsyncResult BeginCommunicationRequest(FdtList<TransactionRequest> request, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress, AsyncCallback callback, object asyncState)
        {
            // The slave answers and logs every request id synchronously, before the IAsyncResult
            // is returned; the progress callback is never called.
            return Done(_slave.Answer(request), callback, asyncState);
        }

        public void CancelCommunicationRequest(IAsyncResult asyncResult) { }

        public FdtList<TransactionResponse> EndCommunicationRequest(IAsyncResult asyncResult) { return ((Task<FdtList<TransactionResponse>>)asyncResult).Result; }

        public IAsyncResult BeginDisconnect(DisconnectRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            return Done(new DisconnectResponse(), callback, asyncState);
        }

        public DisconnectResponse EndDisconnect(IAsyncResult asyncResult) { return ((Task<DisconnectResponse>)asyncResult).Result; }

        public void SetDeviceTypeCheckResult(DeviceTypeCheckResult result) { }
    }

    internal class TestCommunicationProvider : CommunicationProviderBase
    {
        public TestCommunicationProvider(DeviceModelBase deviceModel) : base(deviceModel) { }

        protected override ConnectRequest CreateConnectRequest() { return new ConnectRequest(); }

        protected override DisconnectRequest CreateDisconnectRequest(Guid communicationReference) { return new DisconnectRequest(); }

        protected override void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference)
        {
            // Completes the check synchronously as Identical without sending any request to the
            // slave.
            operation.SetResult(DeviceTypeCheckResult.Identical);
        }
    }

    internal class TestOnlineDataset : OnlineParameterModel
    {
        public TestOnlineDataset()
        {
            // Both ids must match the parameter ids in `TestRegisterMapping`, or their reads have
            // no register to map to.
            AddUIntParameter("Temperature", new ResourceToken("Temperature"), 0, new ResourceToken("C"), false, true, false, false, true);
            AddUIntParameter("Setpoint", new ResourceToken("Setpoint"), 0, new ResourceToken("C"), true, true, true, false, false);
        }
    }

    internal class TestRegisterMapping : ModbusBusMappingModel
    {
        public override void SetupBusMapping()
        {
            foreach (var register in new[] { "Temperature", "Setpoint" })
            {
                // Temperature maps to register 10 and Setpoint to 11, each taking one 16-bit
                // register. On write the uint is cast to ushort, so 70000 would be sent as 4464.
                Mappings.Add(CreateHoldingRegisterParameterMapping<uint>(register, (ushort)(register == "Temperature" ? 10 : 11), 0, 16,
                    (raw, position, length) => ModbusMappingConverters.ConvertToUInt16(raw, position, length),
                    (value, position, length) => ModbusMappingConverters.ConvertFromUInt16((ushort)value, position, length)));
            }
        }
    }

    internal class TestNetworkData : NetworkDataBase
    {
        /// <summary>
        /// This one id is the address dictionary key, the address's ProtocolId, and the id returned
        /// for any network data; tests pass it to BeginHardwareScan.
        /// </summary>
        public static readonly Guid ModbusTcp = new Guid("0e1d7f1e-8a4c-4a4c-9c35-5f3c35b4c1a1");

        public TestNetworkData(DeviceModelBase deviceModel) : base(deviceModel) { }

        protected override Dictionary<Guid, AddressInfo> InitializeAddressInfo()
        {
            // A single default Modbus TCP address is the only device address offered.
            var address = new DeviceAddress<ModbusDeviceTcpAddress>(new ModbusDeviceTcpAddress());
            return new Dictionary<Guid, AddressInfo> { { ModbusTcp, new AddressInfo { ProtocolId = ModbusTcp, DeviceAddresses = new FdtList<DeviceAddress>(address) } } };
        }

        protected override Dictionary<Guid, NetworkDataInfo> InitializeNetworkDataInfo() { return new Dictionary<Guid, NetworkDataInfo>(); }

        protected override Guid GetNetworkDataProtocolId(NetworkData networkData) { return ModbusTcp; }
    }

    internal class TestHardwareInformation : ModbusHardwareInformation
    {
        /// <summary>
        /// Created with synchronous operation execution, like `TestDeviceData`.
        /// </summary>
        public TestHardwareInformation(DeviceModelBase deviceModel) : base(deviceModel, DtmOperationExecutionType.Synchronous) { }
    }

    internal class TestDeviceData : DeviceDataBase
    {
        public TestDeviceData(DeviceModelBase deviceModel) : base(deviceModel, DtmOperationExecutionType.Synchronous) { }
    }

    /// <summary>Function 1 opens an offline page, function 2 an online page.</summary>
    internal class TestUiConnector : UserInterfaceConnectorBase
    {
        public TestUiConnector(DeviceModelBase deviceModel) : base(deviceModel) { }

        protected override UiMessageHandlerBase CreateMessageHandler(int functionId)
        {
            // Any id other than 1, such as 2 or 0, gets the online handler.
            return functionId == 1 ? (UiMessageHandlerBase)new OfflineUiMessageHandlerBase(DeviceModel) : new OnlineUiMessageHandlerBase(DeviceModel);
        }
    }

    /// <summary>A device model whose online dataset is read and written by Modbus through the parent channel.</summary>
    internal class ModbusDeviceModel : TestDeviceModel
    {
        protected override void CreateUiAdapter()
        {
            // The base runs first, so the connector set here is the one in place afterwards; the
            // other overrides follow the same order.
            base.CreateUiAdapter();
            SetUserInterfaceAdapter(new TestUiConnector(this));
        }

        protected override void CreateOnlineDataset()
        {
            base.CreateOnlineDataset();
            SetOnlineDataset(new TestOnlineDataset());
        }

        protected override void CreateCommunicationObjects()
        {
            base.CreateCommunicationObjects();
            // SetupBusMapping fills Mappings and must run before the mapping is handed to the
            // model.
            var mapping = new TestRegisterMapping();
            mapping.SetupBusMapping();
            SetBusMappingModel(mapping);
            var provider = new TestCommunicationProvider(this);
            // The same provider object acts as communication provider and as controller, so the
            // StartCommunication call in Online goes through it.
            SetCommunicationProvider(provider);
            SetCommunicationController(provider);
            SetNetworkData(new TestNetworkData(this));
            SetHardwareInformation(new TestHardwareInformation(this));
        }

        protected override void CreateParameterExposureObjects()
        {
            base.CreateParameterExposureObjects();
            SetDeviceData(new TestDeviceData(this));
        }

        public static ModbusDeviceModel Online(ModbusSlave slave)
        {
            var deviceModel = new ModbusDeviceModel();
            // The model is initialized offline. The next line's StartCommunication sets it online,
            // which is why tests that must stay offline build the model by hand instead of calling
            // this method.
            deviceModel.Initialize(CreateComponent(new ParentChannel(slave)), Cynorix.Dtm.CommonComponent.Contract.DatasetState.NewInstance, null, null);
            deviceModel.CommunicationController.StartCommunication(ConnectMode.Normal);
            return deviceModel;
        }
    }
}
