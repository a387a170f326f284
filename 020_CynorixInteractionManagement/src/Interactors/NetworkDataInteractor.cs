using System;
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
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type INetworkData.
    /// </summary>
    internal class NetworkDataInteractor : Interactor<INetworkData>, INetworkData
    {
#region INetworkData Members

        public FdtList<BusCategory> ActiveProtocols
        {
            get
            {
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ActiveProtocols", () => WrappedObject.ActiveProtocols);
            }
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<FdtList<BusCategory>>("ActiveProtocols", v => WrappedObject.ActiveProtocols = v, value); }
        }

        public AddressInfo GetAddressInfo(Guid protocolId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, AddressInfo>(WrappedObject.GetAddressInfo, protocolId);
        }

        public NetworkDataInfo GetNetworkDataInfo(Guid protocolId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, NetworkDataInfo>(WrappedObject.GetNetworkDataInfo, protocolId);
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
