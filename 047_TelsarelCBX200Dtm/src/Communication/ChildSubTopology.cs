namespace Telsarel.CBX200.Dtm.Communication
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Dtm;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Network;
    using Fdt.Frame;
    using SydaRio.DtmManager.Communication;
    using SydaRio.DtmManager.Custom;
    using Telsarel.CBX200.Dtm.Shared;
    using Telsarel.CBX200.Dtm.Shared.Messages;
    using Telsarel.Datatypes.Cbx.Network;

    /// <summary>
    /// The child sub topology operation.
    /// </summary>
    internal class ChildSubTopology : ChildSubTopologyBase
    {
        private readonly DeviceModel _deviceModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChildSubTopology"/> class.
        /// </summary>
        /// <param name="deviceModel">the device model for this specific instace of the DTM.</param>
        public ChildSubTopology(DeviceModel deviceModel)
            : base(deviceModel.DtmComponent.DtmOperation, Cynorix.Dtm.CommonComponent.Contract.DtmOperations.DtmOperationExecutionType.Synchronous)
        {
            if (deviceModel == null)
            {
                throw new ArgumentNullException("deviceModel");
            }

            this._deviceModel = deviceModel;
        }

        /// <summary>
        /// The child added.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="typeInfo">
        /// The type info.
        /// </param>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        /// <param name="dtmSystemTagOfPredecessor">
        /// The dtm system tag of predecessor.
        /// </param>
        protected override void ChildAdded(
            ManualDtmOperation operation,
            string channelId,
            TypeInfo typeInfo,
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor)
        {
            try
            {
                // Begin and End are called back to back, so the proxy is fetched synchronously and
                // disposed when this block ends.
                using (IDtmProxy dtm = this._deviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(this._deviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(dtmSystemTag, null, null)))
                {
                    // First() throws when the type lists neither protocol; that exception reaches
                    // SetException below.
                    var busCategory = typeInfo.BusCategories.Where(id => id.ProtocolId == Constants.CbxProtocolId || id.ProtocolId == Constants.CbxModbusProtocolId).First();
                    busCategory = busCategory.Clone();

                    // The child's active protocols are replaced by this single category, marked as
                    // Master.
                    busCategory.CommunicationType = BusCategory.CategoryType.Master;
                    dtm.NetworkData.ActiveProtocols = new FdtList<BusCategory>(busCategory);
                    CustomChildDtmInfo<ProtocolDeviceAddress> customChildDtmInfo;

                    // The child address follows the protocol and matches what ChildScanning
                    // reports: Modbus serial address 1, or a default CbxDeviceAddress.
                    if (busCategory.ProtocolId == Constants.CbxModbusProtocolId)
                    {
                        customChildDtmInfo = new CustomChildDtmInfo<ProtocolDeviceAddress>(
                           dtmSystemTag,
                           channelId,
                           new Cynorix.Dtm.Network.Modbus.ModbusDeviceSerialAddress(1),
                           typeInfo.ProductName);
                    }
                    else if(busCategory.ProtocolId == Constants.CbxProtocolId)
                    {
                        customChildDtmInfo = new CustomChildDtmInfo<ProtocolDeviceAddress>(
                           dtmSystemTag,
                           channelId,
                           new CbxDeviceAddress(),
                           typeInfo.ProductName);
                    }
                    else
                    {
                        throw new Exception("Invalid Bus protocol ID for child DTM");
                    }

                    // The child list is saved before the UI is notified.
                    this._deviceModel.ChildList.Add(customChildDtmInfo);
                    this._deviceModel.ChildList.SaveWithTransaction();

                    this.SendChildListChangedNotificationToUi();

                    // Completion is reached only when every step above succeeded; any failure goes
                    // to SetException, so the operation is finished exactly once.
                    operation.SetCompleted();
                }
            }
            catch (Exception exception)
            {
                operation.SetException(exception);
            }
        }

        /// <summary>
        /// The child removed.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        protected override void ChildRemoved(ManualDtmOperation operation, string channelId, Guid dtmSystemTag)
        {
            // Removal is keyed by system tag, then saved and reported in the same order as in
            // ChildAdded.
            this._deviceModel.ChildList.Remove(dtmSystemTag);
            this._deviceModel.ChildList.SaveWithTransaction();

            this.SendChildListChangedNotificationToUi();

            operation.SetCompleted();
        }

        /// <summary>
        /// The child repositioned.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        /// <param name="dtmSystemTagOfPredecessor">
        /// The dtm system tag of predecessor.
        /// </param>
        protected override void ChildRepositioned(ManualDtmOperation operation, string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor)
        {
            // Repositioning leaves the child list as it is; the operation just completes.
            operation.SetCompleted();
        }

        /// <summary>
        /// The set children addresses.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="addressList">
        /// The address list.
        /// </param>
        /// <param name="setAddressMode">
        /// The set address mode.
        /// </param>
        /// <param name="progress">
        /// The progress.
        /// </param>
        protected override void SetChildrenAddresses(
            ManualDtmOperation<FdtList<DeviceAddressInfo>> operation,
            string channelId,
            FdtList<DeviceAddressInfo> addressList,
            Cynorix.Communication.SetDeviceAddressMethod setAddressMode,
            ProgressCallback progress)
        {
            if (addressList == null)
            {
                throw new ArgumentNullException("addressList");
            }

            // For Modbus and Cbx protocols the address for the child devices is constant and hence SettingResultInformation is simply set to NoChange
            IFrameApplication frameApplication = this._deviceModel.DtmComponent.FrameApplication;
            FdtList<DeviceAddressInfo> resultsList = new FdtList<DeviceAddressInfo>();
            foreach (DeviceAddressInfo deviceAddressInfo in addressList)
            {
                using (IDtmProxy dtmProxy = frameApplication.Topology.EndGetDtm(frameApplication.Topology.BeginGetDtm(deviceAddressInfo.DtmSystemTag, null, null)))
                {
                    try
                    {
                        DeviceAddressInfo deviceAddress = deviceAddressInfo.Clone();
                        deviceAddress.SettingResultInformation = Cynorix.Communication.DeviceAddressSettingResult.NoChange;
                        resultsList.Add(deviceAddress);
                    }
                    catch (Exception exception)
                    {
                        // The first failure ends the operation with that exception; results
                        // collected so far are dropped and SetResult is never reached.
                        operation.SetException(exception);
                        return;
                    }
                }
            }

            operation.SetResult(resultsList);
        }

        /// <summary>
        /// The validate add child.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="typeInfo">
        /// The type info.
        /// </param>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        protected override void ValidateAddChild(ManualDtmOperation<bool> operation, string channelId, TypeInfo typeInfo, Guid dtmSystemTag)
        {
            // Every add, remove and reposition request is accepted without checks.
            operation.SetResult(true);
        }

        /// <summary>
        /// The validate remove child.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        protected override void ValidateRemoveChild(ManualDtmOperation<bool> operation, string channelId, Guid dtmSystemTag)
        {
            operation.SetResult(true);
        }

        /// <summary>
        /// The validate reposition child.
        /// </summary>
        /// <param name="operation">
        /// The operation.
        /// </param>
        /// <param name="channelId">
        /// The channel id.
        /// </param>
        /// <param name="dtmSystemTag">
        /// The dtm system tag.
        /// </param>
        /// <param name="dtmSystemTagOfPredecessor">
        /// The dtm system tag of predecessor.
        /// </param>
        protected override void ValidateRepositionChild(ManualDtmOperation<bool> operation, string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor)
        {
            operation.SetResult(true);
        }

        #region Private Methods

        /// <summary>
        /// Send the notification to the UI that the child list changed.
        /// </summary>
        private void SendChildListChangedNotificationToUi()
        {
            // The message carries no payload; it only signals that the child list changed.
            ChildListChanged message = new ChildListChanged();
            this._deviceModel.DtmComponent.Functions.SendUiFunctionEvent(message);
        }

        #endregion
    }
}
