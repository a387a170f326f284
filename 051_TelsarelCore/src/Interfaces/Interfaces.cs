/*
 * Declares the contracts between the device communication and the device model.
 * ICoreDeviceCommunication extends the FDT communication controller and online operation
 * interfaces. It adds connect and disconnect requests, parameter reads and writes, a status query,
 * disturbance handling and a wait for connect completion. ICoreDeviceModel exposes the DTM
 * component, the instance data source, parameter data, function handlers, UI topic sending,
 * modification flags and the online flag, which the communication reads and updates.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.DataAccess;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;

namespace Telsarel.Core.Interfaces
{
    public interface ICoreDeviceCommunication : ICommunicationController, IOnlineOperation
    {
        /// <summary>
        /// Must be called before any other member, since the communication reaches its channel and
        /// data through this model.
        /// </summary>
        void Initialize(ICoreDeviceModel coreDeviceModel);

        ConnectRequest ConnectRequest { get; }
        DisconnectRequest DisconnectRequest { get; }
        Task<ConnectResponse> Connect(ConnectMode onlineConnectMode);
        Task<DisconnectResponse> Disconnect();

        void ReadDataFromDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress);
        void WriteDataToDevice(ICoreParameterDataIdValue parameterData, bool frameInvoked, ProgressCallback progress);
        DeviceStatus ReadDeviceStatus();

        void ConnectionDisturbed(AbortMessage message);

        /// <summary>
        /// Timeout in milliseconds; null waits without limit.
        /// </summary>
        bool WaitForConnectSignal(int? timeout = null);
    }

    public interface ICoreDeviceModel : IDeviceModel
    {
        IDtmComponent DtmComponent { get; }

        void RefreshFunctions();
        void EnableFunction(int functionId, bool enable = true);
        Dictionary<int, ICoreMessageHandler> FunctionMessageHandlers { get; }

        ICoreDataSource InstanceDataSource { get; }
        ICoreParameterData CoreData { get; }
        ICoreDeviceCommunication CoreDeviceCommunication { get; }

        void SendUiTopic(UiTopic topic, object payload = null);
        void SetModifiedInDtm(ModificationInDtm modificationInDtm);
        void SetModifiedInDevice(ModificationInDevice modificationInDevice);

        bool IsOnline { get; set; }
    }
}
