using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using FieldDevices;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using static Fdt.UserInfo;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    /// <summary>The PriveLor DTM as the runtime stand-in creates it, under a CBX channel to a Modbus device stand-in.</summary>
    internal class PriveLorHost
    {
        /// <summary>
        /// The DTM loads its GUI libraries by the names they ship under; here they are the built
        /// SydaRio.DtmManager.Gui and the DevExpress and Xceed stand-ins beside the tests.
        /// </summary>
        static PriveLorHost()
        {
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                var file = new AssemblyName(e.Name).Name == "dtmMANAGER3Library.Gui.PriveLor" ? "SydaRio.DtmManager.Gui"
                    : new AssemblyName(e.Name).Name.StartsWith("DevExpress.") ? "DevExpress"
                    : new AssemblyName(e.Name).Name;
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file + ".dll");
                lock (typeof(PriveLorHost))
                    return File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }

        public PriveLorHost(ModbusRegisterDevice device)
        {
            Device = device;
            Fc70 = new PrivateFunctionDevice(device);
            Runtime = new DtmRuntime(new CbxModbusAdapter(Fc70.Answer), UserLevel.Maintenance, Cynorix.Dtm.CommonComponent.Contract.DatasetState.NewInstance, typeof(Act20pPriveLor.Configuration.DtmConfiguration).Assembly, typeof(DeviceModel).Assembly);
        }

        public ModbusRegisterDevice Device { get; }

        /// <summary>The device's FC70 side: the private requests it received.</summary>
        public PrivateFunctionDevice Fc70 { get; }

        public DtmRuntime Runtime { get; }

        public DeviceModel Model => (DeviceModel)Runtime.DeviceModel;

        /// <summary>
        /// The frame sets the DTM online: its communication connects through the parent channel and checks the
        /// device type in the background; a connection taken here waits until that check has passed.
        /// </summary>
        public void GoOnline()
        {
            Model.CommunicationController.StartCommunication(Cynorix.Dtm.ConnectMode.Normal);
            var provider = (SydaRio.DtmManager.Communication.CommunicationProviderBase)Model.CommunicationController;
            provider.EndCloseConnection(provider.BeginCloseConnection(provider.EndGetConnection(provider.BeginGetConnection(null, null)), null));
        }

        /// <summary>Opens the business logic of a page as the runtime does and sends it one FC70 request, as the page does.</summary>
        public Cynorix.Dtm.DtmResponseMessage SendFc70(int functionId, params byte[] fc70Request)
        {
            var invokeId = Guid.NewGuid();
            var connector = Model.UserInterfaceConnector;
            connector.RegisterUserInterface(functionId, invokeId);
            try
            {
                var request = new Act20pPriveLor.Shared.Messages.Act20pPriveLorSpecificFunctionRequest(invokeId) { Data = fc70Request };
                return connector.EndProcessMessages(connector.BeginProcessMessages(new Cynorix.Dtm.DtmRequestMessage[] { request }, null, null, null)).Single();
            }
            finally
            {
                connector.UnregisterUserInterface(invokeId);
            }
        }

        public void Upload() => Model.OnlineOperations.EndReadDataFromDevice(Model.OnlineOperations.BeginReadDataFromDevice(null, null, null));

        public void Download() => Model.OnlineOperations.EndWriteDataToDevice(Model.OnlineOperations.BeginWriteDataToDevice(null, null, null));

        public T Offline<T>(string id) => Model.OfflineDataset.ParameterAccess.GetParameterValue<T>(id);

        public T Online<T>(string id) => Model.OnlineDataset.ParameterAccess.GetParameterValue<T>(id);

        /// <summary>
        /// An ACT20P-UI-AO-DO-LP at unit address 1 (its model name in the identity block) set up as the DTM's defaults:
        /// 0-25 mA input 4..20 mA, output 4..20 mA (clamps 3.5 and 23 mA), linear transfer function, no user table.
        /// </summary>
        public static ModbusRegisterDevice NewDevice()
        {
            var device = new ModbusRegisterDevice(1);
            SetString(device, 0x513, 0xF, "ACT20P-UI-AO-DO-LP");
            var registers = device.HoldingRegisters;
            registers[0] = 49 | 1 << 8;                 // sensor type 0-25 mA, three-wire sensing
            registers[3] = 4000;                        // input low 4 mA (registers 2-3)
            registers[5] = 20000;                       // input high 20 mA (registers 4-5)
            registers[7] = 600;                         // ADC decimation
            registers[9] = 1;                           // damping
            registers[10] = 4000;                       // output low, in uA
            registers[11] = 20000;                      // output high
            registers[15] = 3500;                       // output low clamp
            registers[16] = 23000;                      // output high clamp
            registers[17] = 10;                         // linear transfer function
            for (var i = 0; i < 2 * 101; i++)
                registers[(ushort)(502 + i)] = 0xEEEE;  // user transfer function: not set
            return device;
        }

        /// <summary>Two characters a register, the first in the high byte.</summary>
        public static void SetString(ModbusRegisterDevice device, int address, int registers, string text)
        {
            var bytes = text.PadRight(registers * 2, '\0').Select(c => (byte)c).ToArray();
            for (var i = 0; i < registers; i++)
                device.HoldingRegisters[(ushort)(address + i)] = (ushort)(bytes[2 * i] << 8 | bytes[2 * i + 1]);
        }

        public static void SetFloat(ModbusRegisterDevice device, int address, float value)
        {
            var bits = BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
            device.HoldingRegisters[(ushort)address] = (ushort)(bits >> 16);
            device.HoldingRegisters[(ushort)(address + 1)] = (ushort)bits;
        }
    }
}
