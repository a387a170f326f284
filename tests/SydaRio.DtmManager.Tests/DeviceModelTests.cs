using Cynorix.Datatypes;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.DataAccess;
using Fdt;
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

            deviceModel.Initialize(TestDeviceModel.CreateComponent(), DatasetState.NewInstance, null, null);

            // The fixture's overrides only record their names, so this is the order
            // DeviceModelBase.Initialize calls them; the datasets come before the communication
            // and exposure objects.
            Assert.Equal(new[] { "UiAdapter", "OfflineDataset", "OnlineDataset", "Communication", "ParameterExposure", "Ports", "CommandFunctions", "CustomInitialize" }, deviceModel.Steps);
        }

        [Fact]
        public void OfflineDatasetIsSavedAndLoadedBack()
        {
            // The same component goes to both models; CreateComponent makes new Guids on every
            // call, so a second call would not find what was saved.
            var component = TestDeviceModel.CreateComponent();
            var first = new TestDeviceModel();
            first.Initialize(component, DatasetState.NewInstance, null, null);
            var workingCopy = first.OfflineDataset.CreateWorkingCopy();
            ((IntOfflineParameter)workingCopy.ParameterAccess.GetParameter("Speed")).Value = 77;
            // Without the commit the 77 stays in the working copy and is not saved.
            workingCopy.CommitChanges();
            first.SaveOfflineDatasetWithTransaction();

            var second = new TestDeviceModel();
            // Loaded reads the saved dataset; the default is 5, so 77 can only come from the save.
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
            // The constructor sets label "Speed" and unit "rpm"; the asserts show that the saved
            // values are loaded, not those defaults.
            speed.Label = new SydaRio.DtmManager.Globalization.ResourceToken("Belt speed");
            speed.Unit = new SydaRio.DtmManager.Globalization.ResourceToken("mm/s");
            workingCopy.CommitChanges();
            first.SaveOfflineDatasetWithTransaction();

            var second = new TestDeviceModel();
            second.Initialize(component, DatasetState.Loaded, null, null);

            var loaded = (IntOfflineParameter)second.OfflineDataset.ParameterAccess.GetParameter("Speed");
            Assert.Equal("Belt speed", loaded.Label.ConstantValue);
            Assert.Equal("mm/s", loaded.Unit.ConstantValue);
        }

        [Fact]
        public void InstanceDataWriteMarksTheDatasetModifiedInDtm()
        {
            var deviceModel = new TestDeviceModel();
            deviceModel.Initialize(TestDeviceModel.CreateComponent(), DatasetState.NewInstance, null, null);
            var instanceData = (TestInstanceData)deviceModel.InstanceData;
            // Null until the event fires, so the assert also checks that it fired.
            bool? reported = null;
            instanceData.ModifiedInDtmChanged += (systemTag, modified) => reported = modified;

            // 33 lies inside Speed's range of 0 to 100.
            instanceData.EndWrite(instanceData.BeginWrite(new FdtList<WriteRequest>(new WriteRequest("Speed", new IntValue(33))), null, null, null));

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

            Assert.Null(written[0].ErrorInfo);
            Assert.Equal(33, read[0].DataValue.Value);
            // The write reaches the offline dataset itself, without a working copy or a commit.
            Assert.Equal(33, ((IntOfflineParameter)deviceModel.OfflineDataset.ParameterAccess.GetParameter("Speed")).Value);
        }
    }
}
