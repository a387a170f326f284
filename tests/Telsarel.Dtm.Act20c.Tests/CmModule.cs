using System;
using System.Collections;
using System.Linq;
using System.Text;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using FieldDevices;
using Fdt;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade;
using CmConfiguration = Telsarel.Dtm.Act20cCM.Configuration.DtmConfiguration;
using CmDeviceModel = Telsarel.Dtm.Act20cCM.BusinessLogic.DeviceModel;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>
    /// A CM module (node 2) on the In-Rail-Bus of a gateway that answers Modbus TCP on 127.0.0.1, and
    /// the CM DTM placed on the gateway DTM's In-Rail-Bus channel, created as the component runtime creates it.
    /// </summary>
    internal sealed class CmModule : IDisposable
    {
        public const byte NodeId = 2;
        public readonly CanOpenNodes Bus = new CanOpenNodes();
        private readonly GwtHost _gateway = new GwtHost();

        public CmModule()
        {
            // The module's object dictionary holds every object the DTM maps, at the values its
            // conversions give for a zero / empty value, and its name and version.
            foreach (var parameter in Mappings.CanOpenMappings)
            {
                var type = parameter.Value.GetType().GetGenericArguments()[0];
                SetParameter(parameter.Key, type == typeof(string) ? "" : Activator.CreateInstance(type));
            }
            var lockRegister = Mappings.CanOpenMappings["LockDevice"];
            Bus.LockRegisters.Add(lockRegister.Index << 8 | lockRegister.SubIndex);
            SetParameter("ApplicationParameterHash", 0x5A5Au);
            Set(0x1008, 0, Encoding.ASCII.GetBytes("ACT20C-CMT-10-AO-RC-S"));
            Set(0x1009, 0, Encoding.ASCII.GetBytes("1.2.3"));

            _gateway.Device.CanOpen = Bus;
            _gateway.GoOnline();
            Runtime = new DtmRuntime(_gateway.Model.ChildCommunicationChannel.Communication, Telsarel.Dtm.Act20cGwt1.Shared.Definitions.DefinedConstants.InRailBusChannelId,
                UserInfo.UserLevel.SysDesigner, Frame, typeof(CmConfiguration).Assembly, typeof(CmDeviceModel).Assembly);
        }

        /// <summary>The DTM's own CANopen object mapping of its parameters.</summary>
        public static readonly IBusMappings Mappings = (IBusMappings)Activator.CreateInstance(typeof(CmDeviceModel).Assembly.GetType("Telsarel.Dtm.Act20cCM.BusinessLogic.Communication.BusMappings"), true);

        public DtmRuntime Runtime { get; }

        public readonly MessageBoxFrame Frame = new MessageBoxFrame();

        /// <summary>Puts a parameter's value into the module's object, encoded as the DTM's mapping encodes it.</summary>
        public void SetParameter(string parameterId, object value)
        {
            dynamic mapping = Mappings.CanOpenMappings[parameterId];
            var type = ((object)mapping).GetType().GetGenericArguments()[0];
            Set((ushort)mapping.Index, (byte)mapping.SubIndex, (byte[])((Delegate)mapping.ConvertFromTargetType).DynamicInvoke(Convert.ChangeType(value, type), (uint)mapping.Length));
        }

        /// <summary>Reads a parameter's value from the module's object, decoded as the DTM decodes it.</summary>
        public object GetParameter(string parameterId)
        {
            dynamic mapping = Mappings.CanOpenMappings[parameterId];
            return ((Delegate)mapping.ConvertToTargetType).DynamicInvoke(Get((ushort)mapping.Index, (byte)mapping.SubIndex));
        }

        public IDeviceModel Dtm => Runtime.DeviceModel;

        public void Set(ushort index, byte subIndex, byte[] value) => Bus.Node(NodeId)[index << 8 | subIndex] = value;

        public byte[] Get(ushort index, byte subIndex) => Bus.Node(NodeId)[index << 8 | subIndex];

        /// <summary>The downloads so far, taken under the bus's lock: the DTM's cyclic work goes on meanwhile.</summary>
        public Tuple<byte, ushort, byte, byte[]>[] Downloads() { lock (Bus) return Bus.Downloads.ToArray(); }

        public void GoOnline() => Dtm.CommunicationController.StartCommunication(ConnectMode.Normal);

        public void Upload() => Dtm.OnlineOperations.EndReadDataFromDevice(Dtm.OnlineOperations.BeginReadDataFromDevice((p, s) => { }, null, null));

        public void Download() => Dtm.OnlineOperations.EndWriteDataToDevice(Dtm.OnlineOperations.BeginWriteDataToDevice((p, s) => { }, null, null));

        /// <summary>Generates the report (8 offline, 10 online) into a new folder and returns its text.</summary>
        public string Report(int reportId)
        {
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            var file = Dtm.Reporting.EndGenerateReport(Dtm.Reporting.BeginGenerateReport(reportId, new Uri(folder + "/"), (p, s) => { }, null, null));
            return System.IO.File.ReadAllText(System.IO.Path.Combine(folder, file));
        }

        /// <summary>Opens the user interface function as a frame does, sends it the requests in turn and returns the last answer.</summary>
        public T Request<T>(int functionId, params Func<Guid, Cynorix.Dtm.DtmRequestMessage>[] requests)
        {
            var invokeId = Guid.NewGuid();
            var connector = Dtm.UserInterfaceConnector;
            connector.RegisterUserInterface(functionId, invokeId);
            try
            {
                return (T)(object)connector.EndProcessMessages(connector.BeginProcessMessages(requests.Select(r => r(invokeId)).ToList(), null, null, null)).Last();
            }
            finally
            {
                connector.UnregisterUserInterface(invokeId);
            }
        }

        public void Dispose() => _gateway.Dispose();
    }
}
