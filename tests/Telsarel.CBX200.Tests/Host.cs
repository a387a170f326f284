using System;
using System.Threading.Tasks;
using System.Windows;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Telsarel.CBX200.Dtm;
using Telsarel.CBX200.Dtm.Shared;

namespace Telsarel.CBX200.Tests
{
    /// <summary>The frame around the DTM: its children's types by system tag; message boxes are answered Yes.</summary>
    internal class Frame : IFrameApplication, ITopology, IFrameUi
    {
        public string ChildProductName = "MODBUS-RTU-DEVICE";

        public IAuditTrail AuditTrail => null;
        public ITopology Topology => this;
        public IFrameUi FrameUi => this;

        public IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState) =>
            Task.FromResult<IDtmProxy>(new ChildProxy { DtmType = new DeviceTypeInfo { ProductName = ChildProductName } });

        public IDtmProxy EndGetDtm(IAsyncResult asyncResult) => ((Task<IDtmProxy>)asyncResult).Result;

        public IAsyncResult BeginRepositionChild(Guid child, Guid predecessor, AsyncCallback callback, object asyncState) => Task.FromResult(0);

        public void EndRepositionChild(IAsyncResult asyncResult) { }

        public MessageBoxResult ShowMessageBox(string text, string caption, MessageBoxButton button, MessageBoxImage icon) => MessageBoxResult.Yes;

        private class ChildProxy : IDtmProxy
        {
            public INetworkData NetworkData => null;
            public IProcessData ProcessData => null;
            public TypeInfo DtmType { get; set; }
            public void Dispose() { }
        }
    }

    internal static class Host
    {
        /// <summary>Creates and initialises the CBX200 DTM as the runtime does: its catalogue type speaks both CBX protocols.</summary>
        public static DeviceModel CreateDtm(Frame frame = null)
        {
            var busCategories = new FdtList<BusCategory>(
                new BusCategory(Constants.CbxProtocolId, Constants.CbxProtocolName, BusCategory.CategoryType.Supported),
                new BusCategory(Constants.CbxModbusProtocolId, Constants.CbxModbusProtocolName, BusCategory.CategoryType.Supported));
            var deviceType = new TypeConfiguration(new TypeIdentity { Name = "CBX200", Vendor = "Telsarel" }, Guid.NewGuid(), busCategories);
            var runtime = new DtmRuntimeInformation(Guid.NewGuid(), "CBX200", deviceType)
            {
                DtmSystemGuiLabel = "CBX200",
                DtmRootPath = AppDomain.CurrentDomain.BaseDirectory
            };
            var component = new DtmComponent(runtime, null, frame ?? new Frame()) { Channels = new ChannelController() };
            var dtm = new DeviceModel();
            dtm.Initialize(component, DatasetState.NewInstance, null, null);
            return dtm;
        }
    }
}
