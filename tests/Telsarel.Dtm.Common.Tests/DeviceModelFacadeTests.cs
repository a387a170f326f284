/*
 * Checks that DeviceModelFacadeBase turns Begin/End calls into calls on a task-based
 * IDeviceModelAsync. TaskDeviceModel serves as the device model, its role access and its process
 * data by returning itself, and it records what ReleaseAsync receives. The test asks the facade
 * for role access, reads process data through the Begin/End pair, and releases with delete. It
 * then checks that the same ProcessDataInfo object came back and that the delete flag arrived.
 */
using System;
using System.Threading.Tasks;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Fdt;
using Fdt.Frame;
using Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Xunit;

namespace Telsarel.Dtm.Common.Tests
{
    public class DeviceModelFacadeTests
    {
        /// <summary>
        /// Only constructs the base class around a given device model; it adds nothing of its own.
        /// </summary>
        private class Facade : DeviceModelFacadeBase
        {
            public Facade(IDeviceModelAsync deviceModel)
                : base(deviceModel)
            {
            }
        }

        /// <summary>A task-based device model offering only ports; it notes what the facade hands it.</summary>
        private class TaskDeviceModel : IDeviceModelAsync, IDeviceModelRoleAccessAsync, IProcessDataAsync
        {
            /// <summary>
            /// The single instance that GetProcessDataAsync returns, so Assert.Same can show the
            /// facade handed that exact object back.
            /// </summary>
            public readonly ProcessDataInfo ProcessDataInfo = new ProcessDataInfo();
            /// <summary>
            /// Null until ReleaseAsync runs, then holds its deleteInstance argument; being
            /// nullable, it tells "not called" apart from false.
            /// </summary>
            public bool? ReleasedWithDelete;

            /// <summary>
            /// Every part except ProcessData is null; the test checks this through the role
            /// access's DeviceData.
            /// </summary>
            public IUserInterfaceConnectorAsync UserInterfaceConnector => null;
            public ICommandFunctionAsync CommandFunction => null;
            public IOnlineOperationAsync OnlineOperations => null;
            public IDtmMessageConnectorAsync DtmMessageConnector => null;
            public INetworkData NetworkData => null;
            public IInstanceDataAsync InstanceData => null;
            public IProcessDataAsync ProcessData => this;
            public IProcessImageAsync ProcessImage => null;
            public INetworkInfoValidationAsync NetworkInfoValidation => null;
            public IDeviceCustomConfigurationAsync DeviceCustomConfiguration => null;
            public IInstanceCustomConfigurationAsync InstanceCustomConfiguration => null;
            public IReportingAsync Reporting => null;
            public IHardwareInformationAsync HardwareInformation => null;
            public IDeviceDataAsync DeviceData => null;
            public IComparisonAsync Comparison => null;
            public IPortsAsync Ports => null;
            public ChildCommunicationChannelAsync ChildCommunicationChannel => null;
            public IChildDtmEvents ChildDtmEvents => null;
            public ICommunicationControllerAsync CommunicationController => null;

            /// <summary>
            /// Returns itself for any role ID, so the role access's ProcessData is this object as
            /// well.
            /// </summary>
            public IDeviceModelRoleAccessAsync CreateDeviceModelRoleAccess(Guid roleId) => this;

            public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation)
            {
            }

            public void Initialize(IDtmComponentAsync dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback)
            {
            }

            public async Task ReleaseAsync(bool deleteInstance, IProgress<ProgressInfo> progress)
            {
                // Yielding makes ReleaseAsync finish asynchronously, so EndRelease must wait for a
                // task that is not already complete.
                await Task.Yield();
                ReleasedWithDelete = deleteInstance;
            }

            public Task CloseDeviceModelRoleAccessAsync(Guid roleId) => Task.CompletedTask;

            /// <summary>
            /// Declared only to satisfy the interface; it is never raised.
            /// </summary>
            public event ProcessDataChangedEventHandler ProcessDataChanged;

            public Task<ProcessDataInfo> GetProcessDataAsync(Guid protocolId) => Task.FromResult(ProcessDataInfo);

            public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
            {
            }
        }

        [Fact]
        public void BeginEndCallsReachTheTaskBasedDeviceModel()
        {
            // Initialize also wraps the frame's UI, whose message-box types are WPF's, which Mono
            // does not load; the role access and release take the same begin/end-to-task path.
            var core = new TaskDeviceModel();
            var facade = new Facade(core);

            var roleAccess = facade.CreateDeviceModelRoleAccess(Guid.NewGuid());
            // Begin starts GetProcessDataAsync on the core, and End returns the task's result.
            var processData = roleAccess.ProcessData.EndGetProcessData(roleAccess.ProcessData.BeginGetProcessData(Guid.Empty, null, null));
            var release = facade.BeginRelease(true, null, null, null);
            facade.EndRelease(release);

            Assert.Same(core.ProcessDataInfo, processData);
            Assert.Null(roleAccess.DeviceData);
            // True because BeginRelease was passed true.
            Assert.True(core.ReleasedWithDelete);
        }
    }
}
