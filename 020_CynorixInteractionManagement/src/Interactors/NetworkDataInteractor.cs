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

using System.Collections.Generic;
using Fdt;
using Fdt.Deployment;
using Fdt.Frame.AuditTrail;
namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type INetworkData.
    /// </summary>
    internal class NetworkDataInteractor : Interactor<INetworkData>, INetworkData
    {
#region INetworkData Members
        public Fdt.FdtList<Fdt.BusCategory> ActiveProtocols
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Fdt.FdtList<Fdt.BusCategory>>("ActiveProtocols", () => WrappedObject.ActiveProtocols); }
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<Fdt.FdtList<Fdt.BusCategory>>("ActiveProtocols", v => WrappedObject.ActiveProtocols = v, value); }
        }

        public event Cynorix.Dtm.Network.AddressInfoChangedEventHandler AddressInfoChanged;

        public Cynorix.Dtm.Network.AddressInfo GetAddressInfo(System.Guid protocolId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<System.Guid, Cynorix.Dtm.Network.AddressInfo>(WrappedObject.GetAddressInfo, protocolId);
        }

        public Cynorix.Dtm.Network.NetworkDataInfo GetNetworkDataInfo(System.Guid protocolId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<System.Guid, Cynorix.Dtm.Network.NetworkDataInfo>(WrappedObject.GetNetworkDataInfo, protocolId);
        }

        public event Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler NetworkDataInfoChanged;

        public void SetAddressInfo(Cynorix.Dtm.Network.AddressInfo deviceAddresses)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Cynorix.Dtm.Network.AddressInfo>(WrappedObject.SetAddressInfo, deviceAddresses);
        }

        public void SetNetworkData(Cynorix.Dtm.Network.NetworkData networkData)
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Cynorix.Dtm.Network.NetworkData>(WrappedObject.SetNetworkData, networkData);
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.AddressInfoChanged += new Cynorix.Dtm.Network.AddressInfoChangedEventHandler(InvokeAddressInfoChanged);
            WrappedObject.NetworkDataInfoChanged += new Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler(InvokeNetworkDataInfoChanged);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.AddressInfoChanged -= new Cynorix.Dtm.Network.AddressInfoChangedEventHandler(InvokeAddressInfoChanged);
            WrappedObject.NetworkDataInfoChanged -= new Cynorix.Dtm.Network.NetworkDataInfoChangedEventHandler(InvokeNetworkDataInfoChanged);

        }
        #endregion
            #region INetworkData event invocation

        private void InvokeAddressInfoChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedDeviceAddresses)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, Guid, FdtList<IdReference>>("AddressInfoChanged", AddressInfoChanged, dtmSystemTag, protocolId, changedDeviceAddresses);
        }

        private void InvokeNetworkDataInfoChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedNetworkDataItems)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, Guid, FdtList<IdReference>>("NetworkDataInfoChanged", NetworkDataInfoChanged, dtmSystemTag, protocolId, changedNetworkDataItems);
        }

        #endregion
    }
}
