/*
 * Provides fixtures for the device model tests: a device model on DeviceModelBase whose creation
 * overrides record their names and plug in a two-parameter offline dataset and synchronous
 * instance data, plus a helper that wraps a newly made device type in a DtmComponent for
 * Initialize.
 */
using System;
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Fdt;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Core;
using SydaRio.DtmManager.ParameterExposure;

namespace SydaRio.DtmManager.Tests
{
    /// <summary>A DTM's offline dataset with two int parameters.</summary>
    internal class TestOfflineDataset : OfflineParameterModel
    {
        public TestOfflineDataset()
        {
            // Speed starts at 5 rpm and is held to the range 0 to 100 by the next two lines.
            var speed = AddIntParameter("Speed", new ResourceToken("Speed"), 5, new ResourceToken("rpm"), true);
            speed.MaximumValue = 100;
            speed.MinimumValue = 0;
            // Limit defaults to 100 rpm and gets no range here.
            AddIntParameter("Limit", new ResourceToken("Limit"), 100, new ResourceToken("rpm"), true);
            // This runs after both parameters are added, so it covers both of them.
            ApplyDefaultValues();
        }
    }

    /// <summary>A DTM's device model built on the framework, noting the steps Initialize runs.</summary>
    internal class TestDeviceModel : DeviceModelBase
    {
        /// <summary>
        /// Names of the Initialize steps, appended by each override in the order the base class
        /// calls them.
        /// </summary>
        public readonly List<string> Steps = new List<string>();

        /// <summary>
        /// Both arguments are passed to the DtmComponent as given, and both default to null.
        /// </summary>
        public static DtmComponent CreateComponent(IParentCommunicationChannel parentChannel = null, Fdt.Frame.IFrameApplication frame = null)
        {
            // Each call makes fresh Guids for the type id and the dataset format, so two calls
            // never describe the same device type; tests that save and load reuse one component.
            var deviceType = new TypeConfiguration(new IdentityInfo(Guid.NewGuid().ToString(), "Test device", "Test vendor", "1.0"), new DatasetFormatId(Guid.NewGuid()), new FdtList<BusCategory>());
            // The new type is the only one listed, and it is picked as the runtime's type by its
            // id.
            return new DtmComponent(new DtmRuntimeInformation(null, new[] { deviceType }, deviceType.Identity.Id, null), parentChannel, frame);
        }

        protected override void CreateUiAdapter() { Steps.Add("UiAdapter"); }

        protected override void CreateOfflineDataset()
        {
            Steps.Add("OfflineDataset");
            // Each model gets its own TestOfflineDataset.
            SetOfflineDataset(new TestOfflineDataset());
        }

        protected override void CreateOnlineDataset() { Steps.Add("OnlineDataset"); }

        protected override void CreateCommunicationObjects() { Steps.Add("Communication"); }

        protected override void CreateParameterExposureObjects()
        {
            Steps.Add("ParameterExposure");
            // The tests cast InstanceData to TestInstanceData, which works because of this step.
            SetInstanceData(new TestInstanceData(this));
        }

        protected override void CreatePorts() { Steps.Add("Ports"); }

        protected override void CreateCommandFunctions() { Steps.Add("CommandFunctions"); }

        protected override void CustomInitialize() { Steps.Add("CustomInitialize"); }
    }

    /// <summary>
    /// Instance data over the model's parameters, set to run synchronously.
    /// </summary>
    internal class TestInstanceData : InstanceDataBase
    {
        public TestInstanceData(DeviceModelBase deviceModel)
            : base(deviceModel, DtmOperationExecutionType.Synchronous)
        {
        }
    }
}
