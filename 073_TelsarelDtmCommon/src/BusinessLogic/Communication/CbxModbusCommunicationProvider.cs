/*
 * Supplies the Modbus serial connection details and device-level hooks that the shared
 * communication base class needs. Connect requests carry the DTM system tag, the serial Modbus
 * protocol id and device address 1, and disconnects are keyed by the communication reference
 * returned on connect. The device type check never contacts the device and always reports
 * NoDevice. After communication stops, a SyncStateChangedMessage is sent as a UI function event.
 * The parent communication channel comes from the DTM component.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network.Modbus;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Modbus.CommunicationStack;
using SydaRio.DtmManager.DataDirectory;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Telsarel.Dtm.Common.BusinessLogic.Messages;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    public class CbxModbusCommunicationProvider : CommunicationProviderBase
    {
        public CbxModbusCommunicationProvider(DeviceModelBase deviceModel, NetworkDataBase networkDatabase)
            : base(deviceModel, networkDatabase)
        {
        }

        protected override ConnectRequest CreateConnectRequest()
        {
            // The serial device address is fixed at 1; no configured address is read here.
            var modbusDeviceAddress = new ModbusDeviceSerialAddress(1);

            return new ModbusConnectRequest(DeviceModel.DtmComponent.RuntimeInformation.DtmSystemTag,
                Constants.ModbusSerialProtocolId, modbusDeviceAddress);
        }

        protected override DisconnectRequest CreateDisconnectRequest(Guid communicationReference)
        {
            return new ModbusDisconnectRequest(communicationReference);
        }

        protected override void CheckDeviceType(ManualDtmOperation<DeviceTypeCheckResult> operation, Guid communicationReference)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            // Past the null check this always completes the operation with NoDevice, without using
            // the communication reference.
            operation.SetResult(DeviceTypeCheckResult.NoDevice);
        }

        protected override void StartCommunication(ConnectMode onlineConnectMode)
        {
            base.StartCommunication(onlineConnectMode);
        }

        protected override void StopCommunication(ManualDtmOperation operation, ProgressCallback progress)
        {
            // The UI event is raised only after the base stop has returned.
            base.StopCommunication(operation, progress);
            NotifyAboutCommunicationStateChanges();
        }

        private void SyncIfRequired()
        {
            if (!((BoolOfflineParameter)DeviceModel.OfflineDataset.ParameterAccess.GetParameter("OfflineDataInitialized")).Value)
            {
                DeviceModel.OnlineOperations.BeginReadDataFromDevice(null, ar =>
                {
                    DeviceModel.OnlineOperations.EndReadDataFromDevice(ar);
                }, null);
            }
        }

        private void NotifyAboutCommunicationStateChanges()
        {
            DeviceModel.DtmComponent.Functions.SendUiFunctionEvent(new SyncStateChangedMessage());
        }

        /// <summary>
        /// Communication runs through the parent channel object that the DTM component exposes.
        /// </summary>
        protected override IParentCommunication GetParentChannel()
        {
            return DeviceModel.DtmComponent.ParentCommunicationChannel.Communication;
        }
    }
}
