/*
 * Checks how DeviceModelBase ties a DTM's parts together, using the TestDeviceModel fixture. It
 * covers the order of the creation steps, saving the offline dataset and loading it into a second
 * model, audit trail notifications for a command and an upload, and reads and writes through the
 * instance data. Save and load share one DtmComponent between two models: the first is initialized
 * as a new instance and the second as loaded. The audit test swaps in synchronous command and
 * upload objects and a frame whose audit trail logs the notification type names.
 */
using System.Collections.Generic;
using System.Linq;
using Cynorix.Datatypes;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Types.Offline;
using Xunit;

namespace SydaRio.DtmManager.Tests
{
    public class DeviceModelTests
    {
        [Fact]
        public void InitializeRunsItsStepsInOrder()
        {
            var deviceModel = new TestDeviceModel();

            // Initialize calls the creation overrides, and each fixture override records its name,
            // so the list shows the order in which they run.
            deviceModel.Initialize(TestDeviceModel.CreateComponent(), DatasetState.NewInstance, null, null);

            Assert.Equal(new[] { "UiAdapter", "OfflineDataset", "OnlineDataset", "Communication", "ParameterExposure", "Ports", "CommandFunctions", "CustomInitialize" }, deviceModel.Steps);
        }

        [Fact]
        public void OfflineDatasetIsSavedAndLoadedBack()
        {
            var component = TestDeviceModel.CreateComponent();
            var first = new TestDeviceModel();
            first.Initialize(component, DatasetState.NewInstance, null, null);
            // Changes go through a working copy that is committed before the whole offline dataset
            // is saved under a transaction on the shared component.
            var workingCopy = first.OfflineDataset.CreateWorkingCopy();
            ((IntOfflineParameter)workingCopy.ParameterAccess.GetParameter("Speed")).Value = 77;
            workingCopy.CommitChanges();
            first.SaveOfflineDatasetWithTransaction();

            var second = new TestDeviceModel();
            // The same component and the Loaded state make the second model read the saved
            // dataset; without the save, Speed would be at its default of 5.
            second.Initialize(component, DatasetState.Loaded, null, null);

            Assert.Equal(77, ((IntOfflineParameter)second.OfflineDataset.ParameterAccess.GetParameter("Speed")).Value);
        }

        [Fact]
        public void OfflineDatasetKeepsTheLabelAndUnitItWasSavedWith()
        {
            var component = TestDeviceModel.CreateComponent();
            var first = new TestDeviceModel();
            first.Initialize(component, DatasetState.NewInstance, null, null);
            var workingCopy = first.OfflineDataset.CreateWorkingCopy();
            var speed = (IntOfflineParameter)workingCopy.ParameterAccess.GetParameter("Speed");
            speed.Label = new SydaRio.DtmManager.Globalization.ResourceToken("Belt speed");
            speed.Unit = new SydaRio.DtmManager.Globalization.ResourceToken("mm/s");
            // A null description comes back as an empty ConstantValue, while the label and unit
            // keep the texts they were saved with.
            speed.Description = null;
            workingCopy.CommitChanges();
            first.SaveOfflineDatasetWithTransaction();

            var second = new TestDeviceModel();
            second.Initialize(component, DatasetState.Loaded, null, null);

            var loaded = (IntOfflineParameter)second.OfflineDataset.ParameterAccess.GetParameter("Speed");
            Assert.Equal("Belt speed", loaded.Label.ConstantValue);
            Assert.Equal("mm/s", loaded.Unit.ConstantValue);
            Assert.Equal(string.Empty, loaded.Description.ConstantValue);
        }

        [Fact]
        public void CommandAndUploadEndedInTheirCallbackSendStartThenEnd()
        {
            var trail = new AuditTrailLog();
            var deviceModel = new AuditedDeviceModel();
            // The frame handed to the component carries the log as its audit trail, so
            // notifications sent by the model land in trail.Names.
            deviceModel.Initialize(TestDeviceModel.CreateComponent(null, new FrameApplication(null) { AuditTrail = trail }), DatasetState.NewInstance, null, null);

            // Each operation calls its End method inside its own completion callback; the command
            // runs first, then the upload.
            deviceModel.CommandFunction.BeginExecute(1, null, null, r => deviceModel.CommandFunction.EndExecute(r), null);
            deviceModel.OnlineOperations.BeginReadDataFromDevice(null, r => deviceModel.OnlineOperations.EndReadDataFromDevice(r), null);

            // Each operation sends one start and one end notification, and the command's pair
            // comes before the upload's.
            Assert.Equal(new[] { "FunctionStartNotification", "FunctionEndNotification", "FunctionStartNotification", "FunctionEndNotification" }, trail.Names);
        }

        private class AuditTrailLog : IAuditTrail
        {
            public readonly List<string> Names = new List<string>();

            public void Notify(FdtList<AuditTrailNotification> notifications, string description, bool isOnline)
            {
                // Only the type name of each notification is kept, in batch order.
                Names.AddRange(notifications.Select(n => n.GetType().Name));
            }
        }

        private class AuditedDeviceModel : TestDeviceModel
        {
            protected override void CreateCommandFunctions()
            {
                // Declares audit trail support and registers function 1, the Reset function set up
                // below, for audit notifications.
                SetSupportedAuditTrail(SupportedAuditTrail.Supported);
                AddSupportedAuditTrailFunction(1, false);
                SetFunctionInfo(new FunctionInfo { FunctionItems = new FdtList<FunctionItem> { new ExecutableFunction(1, "Reset", true, false) { Descriptor = "Reset" } } });
                SetCommandFunction(new SyncCommand(this));
            }

            protected override void CreateCommunicationObjects() { SetOnlineOperations(new SyncUpload(this)); }
        }

        private class SyncUpload : OnlineOperationBase
        {
            public SyncUpload(DeviceModelBase deviceModel) : base(deviceModel, DtmOperationExecutionType.Synchronous) { }

            /// <summary>
            /// The read completes at once; the other transfers do nothing.
            /// </summary>
            protected override void ReadDataFromDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progress) { operation.SetCompleted(); }
            protected override void WriteDataToDevice(ManualDtmOperation operation, DtmOperationCancellationToken token, ProgressCallback progress) { }
            protected override void ReadDeviceStatus(ManualDtmOperation<DeviceStatus> operation, ProgressCallback progress) { }
            protected override SupportedTransfer GetSupportedTransfers() { return default(SupportedTransfer); }
        }

        private class SyncCommand : CommandFunctionBase
        {
            public SyncCommand(DeviceModelBase deviceModel) : base(deviceModel, DtmOperationExecutionType.Synchronous) { }

            protected override void ExecuteCommand(ManualDtmOperation<FunctionResult> operation, DtmOperationCancellationToken token, int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress)
            {
                // Every command finishes with an empty FunctionResult.
                operation.SetResult(new FunctionResult());
            }
        }

        [Fact]
        public void InstanceDataWriteMarksTheDatasetModifiedInDtm()
        {
            var deviceModel = new TestDeviceModel();
            deviceModel.Initialize(TestDeviceModel.CreateComponent(), DatasetState.NewInstance, null, null);
            var instanceData = (TestInstanceData)deviceModel.InstanceData;
            bool? reported = null;
            // The event's second argument is the new modified flag. It stays null unless the event
            // is raised.
            instanceData.ModifiedInDtmChanged += (systemTag, modified) => reported = modified;

            // Begin and End are chained with no callback; the fixture's instance data runs
            // synchronously.
            instanceData.EndWrite(instanceData.BeginWrite(new FdtList<WriteRequest>(new WriteRequest("Speed", new IntValue(33))), null, null, null));

            // A write marks the dataset as modified in the DTM and reports it through
            // ModifiedInDtmChanged with true.
            Assert.Equal(ModificationInDtm.ModifiedInDtm, instanceData.ModifiedInDtm);
            Assert.True(reported);
        }

        [Fact]
        public void InstanceDataWritesAndReadsParameters()
        {
            var deviceModel = new TestDeviceModel();
            deviceModel.Initialize(TestDeviceModel.CreateComponent(), DatasetState.NewInstance, null, null);
            var instanceData = (TestInstanceData)deviceModel.InstanceData;

            var written = instanceData.EndWrite(instanceData.BeginWrite(new FdtList<WriteRequest>(new WriteRequest("Speed", new IntValue(33))), null, null, null));
            var read = instanceData.EndRead(instanceData.BeginRead(new FdtList<ReadRequest>(new ReadRequest("Speed")), null, null, null));

            // A successful write has no ErrorInfo, and 33 lies inside Speed's range of 0 to 100.
            Assert.Null(written[0].ErrorInfo);
            Assert.Equal(33, read[0].DataValue.Value);
            // The written value also shows in the offline dataset, so instance data writes go
            // through to it.
            Assert.Equal(33, ((IntOfflineParameter)deviceModel.OfflineDataset.ParameterAccess.GetParameter("Speed")).Value);
        }
    }
}
