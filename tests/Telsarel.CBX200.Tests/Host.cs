/*
 * Stands in for everything around the CBX200 DTM. Frame plays the frame application, its topology
 * and its UI in one object, and Host.CreateDtm builds the runtime information and component around
 * a new DeviceModel. Frame's asynchronous Begin methods return already completed tasks, so the
 * matching End calls do not wait. Each child looked up gets a proxy whose type carries
 * ChildProductName. Frame services the DTM is not expected to use throw NotSupportedException, so
 * an unexpected call fails the test instead of passing quietly.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Telsarel.CBX200.Dtm;
using Telsarel.CBX200.Dtm.Shared;
using TypeConfiguration = Cynorix.Dtm.CommonComponent.Contract.Configuration.TypeConfiguration;

namespace Telsarel.CBX200.Tests
{
    /// <summary>The frame around the DTM: its children's types by system tag; message boxes are answered Yes.</summary>
    internal class Frame : IFrameApplication, ITopology, IFrameUi
    {
        /// <summary>
        /// This is a public field, so a test can change the product name that every later
        /// BeginGetDtm reports. Its default is the name the tests register children under.
        /// </summary>
        public string ChildProductName = "MODBUS-RTU-DEVICE";

        /// <summary>
        /// No audit trail is supplied; the DTM receives null here.
        /// </summary>
        public IAuditTrail AuditTrail => null;
        public ITopology Topology => this;
        public IFrameUi FrameUi => this;

        /// <summary>
        /// Task implements IAsyncResult, so a completed task serves as the async result. The
        /// callback is not invoked and the system tag is ignored, so every child gets an equal
        /// proxy.
        /// </summary>
        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState) =>
            Task.FromResult<IDtmProxy>(new ChildProxy { DtmType = new DeviceTypeInfo { ProductName = ChildProductName } });

        /// <summary>
        /// Unwraps the task from BeginGetDtm; any other IAsyncResult makes the cast throw.
        /// </summary>
        public IDtmProxy EndGetDtm(IAsyncResult asyncResult) => ((Task<IDtmProxy>)asyncResult).Result;

        /// <summary>
        /// Repositioning a child is accepted and changes nothing.
        /// </summary>
        public IAsyncResult BeginRepositionChild(Guid child, Guid predecessor, AsyncCallback callback, object asyncState) => Task.FromResult(0);

        public void EndRepositionChild(IAsyncResult asyncResult) { }

        /// <summary>
        /// Yes is returned whatever buttons were asked for, even for OK-only boxes.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage icon) => MessageBoxResult.Yes;

        // Frame services the DTM does not use here.
        public IAsyncResult BeginAddChild(TypeInfo t, ChannelReference c, Guid p, AsyncCallback cb, object s) => throw new NotSupportedException();
        public IAsyncResult BeginGetSupportedTypes(DtmInfo d, ProgressCallback p, AsyncCallback cb, object s) => throw new NotSupportedException();
        public IAsyncResult BeginMoveChild(Guid t, ChannelReference a, ChannelReference b, Guid p, AsyncCallback cb, object s) => throw new NotSupportedException();
        public IAsyncResult BeginRemoveChild(Guid t, ChannelReference c, AsyncCallback cb, object s) => throw new NotSupportedException();
        public Guid EndAddChild(IAsyncResult r) => throw new NotSupportedException();
        public FdtList<TypeInfo> EndGetSupportedTypes(IAsyncResult r) => throw new NotSupportedException();
        public void EndMoveChild(IAsyncResult r) => throw new NotSupportedException();
        public void EndRemoveChild(IAsyncResult r) => throw new NotSupportedException();
        public ChildTopologyNodes GetChildNodes(ChannelReference c) => throw new NotSupportedException();
        public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid t, BusCategory b) => throw new NotSupportedException();
        public FdtList<DtmInfo> GetDtmInfoList() => throw new NotSupportedException();
        public ParentTopologyNodes GetParentNodes() => throw new NotSupportedException();
        public SiblingTopologyNodes GetSiblingNodes(SiblingFilter f) => throw new NotSupportedException();
        public IAsyncResult BeginCloseDtmUi(InvokeId i, AsyncCallback cb, object s) => throw new NotSupportedException();
        public IAsyncResult BeginOpenDtmUi(UiFunction f, AsyncCallback cb, object s) => throw new NotSupportedException();
        public IAsyncResult BeginOpenDtmUiModal(UiFunction f, AsyncCallback cb, object s) => throw new NotSupportedException();
        public void EndCloseDtmUi(IAsyncResult r) => throw new NotSupportedException();
        public void EndOpenDtmUi(IAsyncResult r) => throw new NotSupportedException();
        public FunctionResult EndOpenDtmUiModal(IAsyncResult r) => throw new NotSupportedException();
        /// <summary>
        /// The shorter overloads fill in OK and no icon and forward to the four-argument overload,
        /// so they answer Yes too. The five-argument overload ignores its default result.
        /// </summary>
        public MessageBoxResult ShowMessageBox(string text) => ShowMessageBox(text, null, MessageBoxButton.OK, MessageBoxImage.None);
        public MessageBoxResult ShowMessageBox(string text, string caption) => ShowMessageBox(text, caption, MessageBoxButton.OK, MessageBoxImage.None);
        public MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button) => ShowMessageBox(text, caption, button, MessageBoxImage.None);
        public MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult d) => ShowMessageBox(text, caption, button, icon);
        public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback) => throw new NotSupportedException();

        /// <summary>
        /// The proxy handed out for a child sets only DtmType. Every other member returns null or
        /// an empty Guid, or does nothing.
        /// </summary>
        private class ChildProxy : IDtmProxy
        {
            public INetworkData NetworkData => null;
            public IProcessData ProcessData => null;
            public TypeInfo DtmType { get; set; }
            public void Dispose() { }
            public IComparison Comparison => null;
            public IDeviceData DeviceData => null;
            public IDtmMessaging DtmMessaging => null;
            public string DtmSystemGuiLabel => null;
            public Guid DtmSystemTag => Guid.Empty;
            public IDtmProxyRoleAccess GetDtmProxyRoleAccess(Guid roleId) => null;
            public IHardwareInformation HardwareInformation => null;
            public IInstanceData InstanceData => null;
            public IPorts Ports => null;
            public IReporting Reporting => null;
        }
    }

    internal static class Host
    {
        /// <summary>Creates and initialises the CBX200 DTM as the runtime does: its catalogue type speaks both CBX protocols.</summary>
        public static DeviceModel CreateDtm(Frame frame = null)
        {
            // Both CBX protocols are declared as supported bus categories of the catalogue type,
            // in the order the first test expects the CBX channel to list them.
            var busCategories = new FdtList<BusCategory>(
                new BusCategory(Constants.CbxProtocolId, Constants.CbxProtocolName, BusCategory.CategoryType.Supported),
                new BusCategory(Constants.CbxModbusProtocolId, Constants.CbxModbusProtocolName, BusCategory.CategoryType.Supported));
            // New Guids make each created DTM's identity and dataset format distinct from the
            // last.
            var deviceType = new TypeConfiguration(new IdentityInfo(Guid.NewGuid().ToString(), "CBX200", "Telsarel", "1.0"), new DatasetFormatId(Guid.NewGuid()), busCategories);
            // DtmRootPath is set to the base directory of the running test binaries.
            var runtime = new DtmRuntimeInformation(Guid.NewGuid(), "CBX200", deviceType)
            {
                DtmSystemGuiLabel = "CBX200",
                DtmRootPath = AppDomain.CurrentDomain.BaseDirectory
            };
            // A missing frame argument gets a new Frame. Channels is set to a ChannelController,
            // because the tests cast it to that type.
            var component = new DtmComponent(runtime, null, frame ?? new Frame()) { Channels = new ChannelController() };
            var dtm = new DeviceModel();
            // NewInstance initialises the model for a new dataset; the tests expect its defaults,
            // such as COM5 for the stored port.
            dtm.Initialize(component, DatasetState.NewInstance, null, null);
            return dtm;
        }
    }
}
