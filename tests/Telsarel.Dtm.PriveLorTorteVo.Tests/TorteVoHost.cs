using System;
using System.Collections.Generic;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using SydaRio.DtmManager.DtmUiMessages;
using System.Linq;
using System.Text;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using FieldDevices;
using SydaRio.DtmManager.Parameter.Types.Offline;
using SydaRio.DtmManager.Parameter.Types.Online;
using Telsarel.Dtm.TorteVo.BusinessLogic;
using static Fdt.UserInfo;

namespace Telsarel.Dtm.PriveLorTorteVo.Tests
{
    /// <summary>TorteVo as the runtime stand-in creates it, under a CBX channel to a Modbus register device.</summary>
    public class TorteVoHost
    {
        public TorteVoHost(ModbusRegisterDevice device, Func<byte[], byte[]> privateFunction = null)
        {
            Device = device;
            var adapter = privateFunction == null ? new CbxModbusAdapter(device) : new CbxModbusAdapter(frame => Answer(frame, privateFunction));
            Runtime = new DtmRuntime(adapter, UserLevel.Maintenance, DatasetState.NewInstance, typeof(DeviceModel).Assembly, typeof(Telsarel.Dtm.TorteVo.Configuration.DtmConfiguration).Assembly);
        }

        public ModbusRegisterDevice Device { get; }

        public DtmRuntime Runtime { get; }

        public DeviceModel Model => (DeviceModel)Runtime.DeviceModel;

        /// <summary>A TorteVo at unit address 1 that names itself ACT20P-UI-2RCO-DC.</summary>
        public static ModbusRegisterDevice NewDevice()
        {
            var device = new ModbusRegisterDevice(1);
            for (ushort register = 0; register < 123; register++)
                device.HoldingRegisters[register] = 0;
            for (ushort register = 0; register < 4; register++)
                device.InputRegisters[register] = 0;
            SetString(device, 99, "ACT20P-UI-2RCO-DC", 12);
            SetString(device, 111, "123456", 6);
            SetString(device, 117, "0103", 2);
            SetString(device, 119, "01", 2);
            return device;
        }

        /// <summary>Two characters a register, first in the high byte, padded with blanks.</summary>
        public static void SetString(ModbusRegisterDevice device, ushort start, string text, int registers)
        {
            var bytes = Encoding.ASCII.GetBytes(text.PadRight(registers * 2));
            for (var i = 0; i < registers; i++)
                device.HoldingRegisters[(ushort)(start + i)] = (ushort)(bytes[2 * i] << 8 | bytes[2 * i + 1]);
        }

        /// <summary>A 32-bit value in two registers, high word first.</summary>
        public static void SetUInt32(Dictionary<ushort, ushort> registers, ushort start, uint value)
        {
            registers[start] = (ushort)(value >> 16);
            registers[(ushort)(start + 1)] = (ushort)value;
        }

        public static uint GetUInt32(Dictionary<ushort, ushort> registers, ushort start) => (uint)(registers[start] << 16 | registers[(ushort)(start + 1)]);

        /// <summary>Opens the user interface of a function and sends it a request, as a page does.</summary>
        public DtmResponseMessage Request(int functionId, RequestBase request)
        {
            var connector = (IUserInterfaceConnector)Model.UserInterfaceAdapter;
            connector.RegisterUserInterface(functionId, request.InvokeId);
            return connector.EndProcessMessages(connector.BeginProcessMessages(new[] { request }, null, null, null)).Single();
        }

        public void GoOnline() => Model.CommunicationController.StartCommunication(Cynorix.Dtm.ConnectMode.Normal);

        public void Upload() => Model.OnlineOperations.EndReadDataFromDevice(Model.OnlineOperations.BeginReadDataFromDevice(null, null, null));

        public void Download() => Model.OnlineOperations.EndWriteDataToDevice(Model.OnlineOperations.BeginWriteDataToDevice(null, null, null));

        public object Online(string id) => ((OnlineValueParameter)Model.OnlineDataset.ParameterAccess.GetParameter(id)).GetValue();

        public object Offline(string id) => ((OfflineValueParameter)Model.OfflineDataset.ParameterAccess.GetParameter(id)).GetValue();

        /// <summary>Sets an offline value as the offline page does: in a working copy that is committed.</summary>
        public void SetOffline(string id, object value)
        {
            var workingCopy = Model.OfflineDataset.CreateWorkingCopy();
            ((OfflineValueParameter)workingCopy.ParameterAccess.GetParameter(id)).SetValue(value);
            workingCopy.CommitChanges();
        }

        /// <summary>RTU frames of function 70 go to the given answer, all others to the register device.</summary>
        private byte[] Answer(byte[] frame, Func<byte[], byte[]> privateFunction)
        {
            if (frame[0] != Device.UnitAddress)
                return null;
            var pdu = frame.Skip(1).Take(frame.Length - 3).ToArray();
            var answer = new[] { Device.UnitAddress }.Concat(pdu[0] == 70 ? privateFunction(pdu) : Device.Process(pdu)).ToList();
            answer.AddRange(CbxModbusAdapter.Crc(answer));
            return answer.ToArray();
        }
    }
}
