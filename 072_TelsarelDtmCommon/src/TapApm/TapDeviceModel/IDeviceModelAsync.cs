/*
 * Central contract of a device model: each capability is its own sub-interface property, so a
 * caller reaches data access, comparison, reporting, ports and the rest through one object.
 * Initialize receives the owning component, the dataset state and any changed child topology, and
 * ReleaseAsync ends the model's lifetime and can also delete the instance. Role access objects are
 * created and later closed through the same role Guid.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;

using Fdt;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Fdt.Frame.Storage;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;

namespace Telsarel.Dtm.Common.TapApm.TapDeviceModel
{
    public interface IDeviceModelAsync
    {
        IUserInterfaceConnectorAsync UserInterfaceConnector { get; }
        ICommandFunctionAsync CommandFunction { get; }
        IOnlineOperationAsync OnlineOperations { get; }
        IDtmMessageConnectorAsync DtmMessageConnector { get; }
        INetworkData NetworkData { get; }
        IInstanceDataAsync InstanceData { get; }
        IProcessDataAsync ProcessData { get; }
        IProcessImageAsync ProcessImage { get; }
        INetworkInfoValidationAsync NetworkInfoValidation { get; }
        IDeviceCustomConfigurationAsync DeviceCustomConfiguration { get; }
        IInstanceCustomConfigurationAsync InstanceCustomConfiguration { get; }
        IReportingAsync Reporting { get; }
        IHardwareInformationAsync HardwareInformation { get; }
        IDeviceDataAsync DeviceData { get; }
        IComparisonAsync Comparison { get; }
        IPortsAsync Ports { get; }
        ChildCommunicationChannelAsync ChildCommunicationChannel { get; }
        IChildDtmEvents ChildDtmEvents { get; }
        ICommunicationControllerAsync CommunicationController { get; }

        IDeviceModelRoleAccessAsync CreateDeviceModelRoleAccess(Guid roleId);
        /// <summary>
        /// Synchronous hook that receives diagnostic information when a possible deadlock has been
        /// detected.
        /// </summary>
        void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation);

        /// <summary>
        /// Synchronous, and reports through a progress callback instead of the IProgress used by
        /// the asynchronous members.
        /// </summary>
        void Initialize(IDtmComponentAsync dtmComponent, DatasetState datasetState, FdtList<ChangedTopologyNodes> newChildTopology, ProgressCallback progressCallback);

        Task ReleaseAsync(bool deleteInstance, IProgress<ProgressInfo> progress);
        
        Task CloseDeviceModelRoleAccessAsync(Guid roleId);
    }
}
