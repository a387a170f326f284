/*
 * Checks that SyncService.LoadDataFromDevice brings the device's values into the offline dataset.
 * A minimal device model supplies an offline dataset with Speed and three bookkeeping parameters,
 * and an online dataset with Speed only. The Device class answers every read by putting 77 into
 * the online Speed, and Updates logs the pause and resume calls it receives. The service gets all
 * of them plus an EventAggregator. The test then checks the copied values, the events raised, and
 * that cyclic updates are paused and resumed once each, in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Fdt;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
using SydaRio.DtmManager.ParameterExposure;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Xunit;
using TypeConfiguration = Cynorix.Dtm.CommonComponent.Contract.Configuration.TypeConfiguration;

namespace Telsarel.Dtm.Common.Tests
{
    public class SyncServiceTests
    {
        private class SyncOfflineDataset : OfflineParameterModel
        {
            public SyncOfflineDataset()
            {
                // Speed starts at 5 here and at 0 online, so reading 77 afterwards can only come
                // from the device read being copied over.
                AddUIntParameter("Speed", new ResourceToken("Speed"), 5, new ResourceToken("rpm"), true);
                AddStringParameter("ConfiguredBy", new ResourceToken("ConfiguredBy"), string.Empty, new ResourceToken(string.Empty), false);
                AddStringParameter("LastConfigDate", new ResourceToken("LastConfigDate"), string.Empty, new ResourceToken(string.Empty), false);
                // Starts false; the test expects the load to set it to true.
                AddBoolParameter("OfflineDataInitialized", new ResourceToken("OfflineDataInitialized"), false, new ResourceToken(string.Empty), false);
                ApplyDefaultValues();
            }
        }

        private class SyncOnlineDataset : OnlineParameterModel
        {
            public SyncOnlineDataset()
            {
                AddUIntParameter("Speed", new ResourceToken("Speed"), 0, new ResourceToken("rpm"), true, true, true, false, false);
                ApplyDefaultValues();
            }
        }

        private class SyncDeviceModel : SydaRio.DtmManager.FdtIntegration.DeviceModelBase
        {
            protected override void CreatePorts() { }

            protected override void CreateUiAdapter() { }

            protected override void CreateOfflineDataset() { SetOfflineDataset(new SyncOfflineDataset()); }

            protected override void CreateOnlineDataset() { SetOnlineDataset(new SyncOnlineDataset()); }

            protected override void CreateParameterExposureObjects() { }

            protected override void CreateCommunicationObjects() { }

            protected override void CreateCommandFunctions() { }
        }

        /// <summary>A device whose "Speed" reads 77.</summary>
        private class Device : IDeviceCommunication
        {
            /// <summary>
            /// Must be set before any read, because ReadParametersFromDevice writes through it; the
            /// test fills it with the model's own online dataset.
            /// </summary>
            public OnlineParameterModel Online;

            /// <summary>
            /// Whatever ids are asked for, only Speed is changed, to 77, and every requested id is
            /// reported back as read.
            /// </summary>
            public IEnumerable<string> ReadParametersFromDevice(IEnumerable<string> parameterIds)
            {
                Online.ParameterAccess.SetParameterValue("Speed", 77u);
                return parameterIds.ToList();
            }

            public IEnumerable<string> WriteParametersToDevice(IList<Fdt.Frame.AuditTrail.ParameterDescription> parameterDescriptions, ResourceToken description) => new string[0];

            public void HandleChangedParameters(IList<string> changedParameterIds, IWorkingCopy changedWorkingCopy, ResourceToken description)
            {
            }
        }

        private class Updates : ICyclicUpdatesController
        {
            public readonly List<string> Calls = new List<string>();

            /// <summary>
            /// The handle does nothing when disposed, so only pause and resume leave a trace in
            /// Calls.
            /// </summary>
            public IDisposable RegisterForUpdates() => new DisposableHandle(() => { });

            public void PauseUpdates() => Calls.Add("Pause");

            public void ResumeUpdates() => Calls.Add("Resume");
        }

        [Fact]
        public void LoadFromDeviceCopiesTheDeviceValuesIntoTheOfflineDataset()
        {
            var deviceModel = new SyncDeviceModel();
            var deviceType = new TypeConfiguration(new IdentityInfo(Guid.NewGuid().ToString(), "Device", "Vendor", "1.0"), new DatasetFormatId(Guid.NewGuid()), new FdtList<BusCategory>());
            // The model is initialised as a new instance, with nulls for the remaining arguments,
            // before its online dataset is handed to the Device and the model to the service.
            deviceModel.Initialize(new DtmComponent(new DtmRuntimeInformation(Guid.NewGuid(), "Device", deviceType), null, null), DatasetState.NewInstance, null, null);
            var aggregator = new EventAggregator();
            var sources = new List<DataSource>();
            var synced = false;
            // Each ParameterChanged adds its data source, so the test can tell that a change came
            // from the device.
            aggregator.ParameterChanged += (sender, e) => sources.Add(e.DataSource);
            aggregator.DatasetsSynced += (sender, e) => synced = true;
            var updates = new Updates();
            var service = new SyncService(deviceModel, aggregator, new Device { Online = deviceModel.OnlineDataset }, updates);

            service.LoadDataFromDevice();

            Assert.Equal(77u, deviceModel.OfflineDataset.ParameterAccess.GetParameterValue<uint>("Speed"));
            // The load also stamps ConfiguredBy with the current user's name.
            Assert.Equal(Environment.UserName, deviceModel.OfflineDataset.ParameterAccess.GetParameterValue<string>("ConfiguredBy"));
            Assert.True(deviceModel.OfflineDataset.ParameterAccess.GetParameterValue<bool>("OfflineDataInitialized"));
            Assert.Contains(DataSource.Device, sources);
            Assert.True(synced);
            // Exactly one pause before one resume; any extra or reordered call fails the test.
            Assert.Equal(new[] { "Pause", "Resume" }, updates.Calls);
        }
    }
}
