// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDeviceModel, an interface of the DTM component runtime (only what the parts call).
using System;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Fdt;
namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDeviceModel
    {
        void Initialize(IDtmComponent dtmComponent, DatasetState datasetState, FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology,
            ProgressCallback progressCallback);

        IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState);

        void EndRelease(IAsyncResult asyncResult);

    // The parts of the DTM the runtime hands to the frame (null: the DTM does not offer it).
    IInstanceData InstanceData { get; }

    INetworkData NetworkData { get; }

    IHardwareInformation HardwareInformation { get; }

    IPorts Ports { get; }

    IReporting Reporting { get; }

    IUserInterfaceConnector UserInterfaceConnector { get; }

    ICommandFunction CommandFunction { get; }

    IOnlineOperation OnlineOperations { get; }

    IDtmMessageConnector DtmMessageConnector { get; }

    IProcessData ProcessData { get; }

    IProcessImage ProcessImage { get; }

    INetworkInfoValidation NetworkInfoValidation { get; }

    IDeviceCustomConfiguration DeviceCustomConfiguration { get; }

    IInstanceCustomConfiguration InstanceCustomConfiguration { get; }

    IDeviceData DeviceData { get; }

    IComparison Comparison { get; }

    ChildCommunicationChannel ChildCommunicationChannel { get; }

    IChildDtmEvents ChildDtmEvents { get; }

    ICommunicationController CommunicationController { get; }
    }
}
