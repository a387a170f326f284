using System;
using System.Linq;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Fdt;
using Telsarel.Datatypes.Cbx;
using static Fdt.UserInfo;

namespace Telsarel.Dtm.Act20c.Tests
{
    /// <summary>
    /// The gateway DTM as the runtime creates it on a CBX channel (the gateway's service port), its active protocol
    /// CBX, in a frame that answers message boxes with OK and shows progress bars.
    /// </summary>
    internal sealed class GwtCbxHost
    {
        public GwtCbxHost(IChildCommunication cbx)
        {
            var runtime = new DtmRuntime(cbx, "CBX_CH1", UserLevel.Administrator, Frame,
                typeof(Telsarel.Dtm.Act20cGwt1.Configuration.DtmConfiguration).Assembly, typeof(Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModel).Assembly);
            Model = (Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModel)runtime.DeviceModel;
            Model.NetworkData.ActiveProtocols = new FdtList<BusCategory>(new BusCategory(CbxInfo.ProtocolId, "CBX", BusCategory.CategoryType.Slave));
        }

        public MessageBoxFrame Frame { get; } = new MessageBoxFrame();

        public Telsarel.Dtm.Act20cGwt1.BusinessLogic.DeviceModel Model { get; }

        /// <summary>Opens the user interface function as the frame does; its messages go to the DTM with <see cref="Send"/>.</summary>
        public Guid OpenUi(int functionId)
        {
            var invokeId = Guid.NewGuid();
            Model.UserInterfaceConnector.RegisterUserInterface(functionId, invokeId);
            return invokeId;
        }

        /// <summary>What the user interface's messaging does with one message: the DTM's answer.</summary>
        public DtmResponseMessage Send(DtmRequestMessage request)
        {
            var connector = Model.UserInterfaceConnector;
            return connector.EndProcessMessages(connector.BeginProcessMessages(new[] { request }, null, null, null)).Single();
        }

        public void CloseUi(Guid invokeId) => Model.UserInterfaceConnector.UnregisterUserInterface(invokeId);
    }
}
