using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.Network.Modbus;
using Fdt;
using Fdt.Frame;
using Fdt.Modbus;
using FieldDevices;
using SydaRio.DtmManager.Parameter.Model;
using Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using static Fdt.UserInfo;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>
    /// The gateway DTM as the runtime creates it, under the Modbus TCP communication DTM (its parent channel),
    /// in front of a Modbus TCP slave on 127.0.0.1 that identifies as the gateway, in a frame that answers message boxes with OK.
    /// </summary>
    internal sealed class GwtHost : IDisposable
    {
        public GwtHost()
        {
            Device.IdentificationObjects[0x00] = "Telsarel";
            Device.IdentificationObjects[0x01] = "1510370000";
            Device.IdentificationObjects[0x02] = "1.0.0";
            Slave = new ModbusTcpSlave(Device);

            var modbusCom = new DtmRuntime(null, UserLevel.Administrator, typeof(Telsarel.ModbusCom.Dtm.DeviceModel).Assembly,
                typeof(Telsarel.ModbusCom.Dtm.Configuration.DtmConfiguration).Assembly);
            var comModel = (Telsarel.ModbusCom.Dtm.DeviceModel)modbusCom.DeviceModel;
            // The frame places the communication DTM below the PC's channel (nothing is sent through it).
            modbusCom.Component.ParentCommunicationChannel = new ParentCommunicationChannel(new RuntimeParentCommunication(modbusCom.RuntimeInformation, null, "PC"));
            // The communication DTM goes online first (the frame connects parents before children).
            ((Cynorix.Dtm.CommonComponent.Contract.ICommunicationController)comModel.CoreDeviceCommunication).StartCommunication(Cynorix.Dtm.ConnectMode.Normal);
            comModel.CoreDeviceCommunication.WaitForConnectSignal(10000);
            comModel.CoreDeviceCommunication.CommunicationRequestTimeOut = 2;

            // As the runtime creates a DTM (DtmRuntime), in a frame application (no frame UI).
            var configuration = DtmRuntime.LoadConfiguration(typeof(Telsarel.Dtm.Act20cGwt1.Configuration.DtmConfiguration).Assembly);
            var deviceTypes = DtmRuntime.GetDeviceTypes(configuration);
            RuntimeInformation = new DtmRuntimeInformation(((Telsarel.Dtm.Act20cGwt1.Configuration.DtmConfiguration)configuration).DtmIdentity, deviceTypes,
                deviceTypes[0].Identity.Id, new UserInfo("user", UserLevel.Administrator));
            Component = new DtmComponent(RuntimeInformation, new DtmDataset(), Frame);
            Model = new Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModel();
            Model.Initialize(Component, DatasetState.New, new FdtList<ChangedTopologyNodes>(), null);
            var modbusTcp = new BusCategory(ModbusTCPInfo.ProtocolId, "Modbus TCP", BusCategory.CategoryType.Slave);
            Component.ParentCommunicationChannel = new ParentCommunicationChannel(
                new RuntimeParentCommunication(RuntimeInformation, comModel.ChildCommunicationChannel.Communication, "Modbus TCP Ch"))
            { SupportedProtocols = new[] { modbusTcp } };

            Model.NetworkData.ActiveProtocols = new FdtList<BusCategory>(modbusTcp);
            Model.NetworkData.SetAddressInfo(new AddressInfo(ModbusTCPInfo.ProtocolId)
            {
                DeviceAddresses = new FdtList<DeviceAddress>(new DeviceAddress<ModbusDeviceTcpAddress> { ProtocolSpecificDeviceAddress = new ModbusDeviceTcpAddress("127.0.0.1") { TcpPort = Slave.Port } })
            });
        }

        /// <summary>Goes online as the frame does: starts the DTM's communication through its parent.</summary>
        public void GoOnline() => Core.CommunicationController.StartCommunication(Cynorix.Dtm.ConnectMode.Normal);

        public ModbusRegisterDevice Device { get; } = new ModbusRegisterDevice(0);

        public MessageBoxFrame Frame { get; } = new MessageBoxFrame();

        public ModbusTcpSlave Slave { get; }

        public DtmRuntimeInformation RuntimeInformation { get; }

        public DtmComponent Component { get; }

        public Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModel Model { get; }

        public IDeviceModelAsync Core => Model.Core;

        /// <summary>The device model's own parts (DeviceModelCore is internal to the DTM).</summary>
        public T Part<T>(string name)
        {
            var core = Core.GetType().GetField("_deviceModelCore", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Core);
            return (T)core.GetType().GetProperty(name).GetValue(core);
        }

        public OfflineParameterModel Offline => Part<OfflineParameterModel>("OfflineDataset");

        public OnlineParameterModel Online => Part<OnlineParameterModel>("OnlineDataset");

        /// <summary>Puts text into holding registers, two characters a register, the first in the high byte.</summary>
        public void Text(ushort address, string text, int registers)
        {
            var bytes = text.Select(c => (byte)c).Concat(Enumerable.Repeat((byte)0, 2 * registers)).Take(2 * registers).ToArray();
            for (var i = 0; i < registers; i++)
                Device.HoldingRegisters[(ushort)(address + i)] = (ushort)(bytes[2 * i] << 8 | bytes[2 * i + 1]);
        }

        public void Dispose() => Slave.Dispose();
    }
}
