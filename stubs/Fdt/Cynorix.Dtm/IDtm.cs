// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtm interface.
using System;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm
{
    public interface IDtm
    {
        TypeInfo ActiveType { get; }
        event ActiveTypeChangedEventHandler ActiveTypeChanged;
        IAsyncResult BeginStopCommunication(ProgressCallback progress, AsyncCallback callback, object asyncState);
        IChannels Channels { get; }
        IChildDtmEvents ChildDtmEvents { get; }
        ICommandFunction CommandFunction { get; }
        IComparison Comparison { get; }
        IDeviceCustomConfiguration DeviceCustomConfiguration { get; }
        IDeviceData DeviceData { get; }
        event DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;
        IDtmMessaging DtmMessaging { get; }
        IDtmUiMessaging DtmUiMessaging { get; }
        void EnableCommunication(ICommunicationChannelProxy parentCommunicationChannel, ConnectMode onlineConnectMode);
        void EndStopCommunication(IAsyncResult asyncResult);
        IFunction Functions { get; }
        IDtmRoleAccess GetDtmRoleAccess(Guid roleId);
        IHardwareInformation HardwareInformation { get; }
        void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, UserInfo userInfo, IFrame frame);
        void InitData(Guid typeId, IDataset dataset);
        IInstanceCustomConfiguration InstanceCustomConfiguration { get; }
        IInstanceData InstanceData { get; }
        void LoadData(IDataset dataset, bool isCloned, FdtList<ChangedTopologyNodes> newChildTopology);
        void LoadData(Guid newTypeId, IDataset dataset);
        INetworkData NetworkData { get; }
        INetworkInfoValidation NetworkInfoValidation { get; }
        IOnlineOperation OnlineOperations { get; }
        IPorts Ports { get; }
        IProcessData ProcessData { get; }
        IProcessImage ProcessImage { get; }
        IReporting Reporting { get; }
        TraceEventType TraceLevel { get; set; }
        Version FdtVersion { get; }
        Guid DtmSystemTag { get; }
        string DtmSystemGuiLabel { get; set; }
        IDtmInformation DtmInformation { get; }
        event OnlineStateChangedEventHandler OnlineStateChanged;
        event CommunicationInProgressChangedEventHandler CommunicationInProgressChanged;
        IAsyncResult BeginConfiguration(ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndConfiguration(IAsyncResult asyncResult);
        void Run();
        void DisableCommunication();
        IAsyncResult BeginRelease(bool deleteInstance, ProgressCallback progress, AsyncCallback callback, object asyncState);
        void EndRelease(IAsyncResult asyncResult);
    }
}
