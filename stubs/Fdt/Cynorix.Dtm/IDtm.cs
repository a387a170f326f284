// Stand-in for the FDT 2 standard's Cynorix.Dtm.IDtm interface.
using System;
using Fdt;

using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Fdt.Deployment;
using Fdt.Frame;
using Fdt.Frame.AuditTrail;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
namespace Cynorix.Dtm
{
    public interface IDtm
    {
        Cynorix.Dtm.TypeInfo ActiveType { get; }
        event Cynorix.Dtm.ActiveTypeChangedEventHandler ActiveTypeChanged;
        IAsyncResult BeginStopCommunication(Fdt.ProgressCallback progress, AsyncCallback callback, object asyncState);
        Cynorix.Dtm.Channels.IChannels Channels { get; }
        Cynorix.Dtm.IChildDtmEvents ChildDtmEvents { get; }
        Cynorix.Dtm.Functions.ICommandFunction CommandFunction { get; }
        Cynorix.Dtm.IComparison Comparison { get; }
        Cynorix.Dtm.AccessControl.IDeviceCustomConfiguration DeviceCustomConfiguration { get; }
        Cynorix.Dtm.DataAccess.IDeviceData DeviceData { get; }
        event Cynorix.Dtm.DeviceTypeCheckFinishedEventHandler DeviceTypeCheckFinished;
        Cynorix.Dtm.IDtmMessaging DtmMessaging { get; }
        Cynorix.Dtm.IDtmUiMessaging DtmUiMessaging { get; }
        void EnableCommunication(Fdt.Frame.ICommunicationChannelProxy parentCommunicationChannel, Cynorix.Dtm.ConnectMode onlineConnectMode);
        void EndStopCommunication(IAsyncResult asyncResult);
        Cynorix.Dtm.Functions.IFunction Functions { get; }
        Cynorix.Dtm.IDtmRoleAccess GetDtmRoleAccess(Guid roleId);
        Cynorix.Dtm.IHardwareInformation HardwareInformation { get; }
        void Init(string dtmRootPath, string dtmInitData, Guid dtmSystemTag, Fdt.UserInfo userInfo, Fdt.Frame.IFrame frame);
        void InitData(Guid typeId, Fdt.Frame.Storage.IDataset dataset);
        Cynorix.Dtm.AccessControl.IInstanceCustomConfiguration InstanceCustomConfiguration { get; }
        Cynorix.Dtm.DataAccess.IInstanceData InstanceData { get; }
        void LoadData(Fdt.Frame.Storage.IDataset dataset, bool isCloned, Fdt.FdtList<Fdt.Frame.ChangedTopologyNodes> newChildTopology);
        void LoadData(Guid newTypeId, Fdt.Frame.Storage.IDataset dataset);
        Cynorix.Dtm.Network.INetworkData NetworkData { get; }
        Cynorix.Dtm.INetworkInfoValidation NetworkInfoValidation { get; }
        Cynorix.Dtm.IOnlineOperation OnlineOperations { get; }
        Cynorix.Dtm.Network.IPorts Ports { get; }
        Cynorix.Dtm.IO.IProcessData ProcessData { get; }
        Cynorix.Dtm.ProcessImage.IProcessImage ProcessImage { get; }
        Cynorix.Dtm.IReporting Reporting { get; }
        Fdt.Frame.TraceEventType TraceLevel { get; set; }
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
