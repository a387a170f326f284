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
    /// Represents the interactor of type IDtmProxy.
    /// </summary>
    internal class DtmProxyInteractor : Interactor<IDtmProxy>, IDtmProxy
    {
#region IDtmProxy Members
        public Cynorix.Dtm.IComparison Comparison
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IComparison>("Comparison", () => WrappedObject.Comparison); }
        }

        public Cynorix.Dtm.DataAccess.IDeviceData DeviceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.DataAccess.IDeviceData>("DeviceData", () => WrappedObject.DeviceData); }
        }

        public Cynorix.Dtm.IDtmMessaging DtmMessaging
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IDtmMessaging>("DtmMessaging", () => WrappedObject.DtmMessaging); }
        }

        public string DtmSystemGuiLabel
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<string>("DtmSystemGuiLabel", () => WrappedObject.DtmSystemGuiLabel); }
        }

        public System.Guid DtmSystemTag
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<System.Guid>("DtmSystemTag", () => WrappedObject.DtmSystemTag); }
        }

        public Cynorix.Dtm.TypeInfo DtmType
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.TypeInfo>("DtmType", () => WrappedObject.DtmType); }
        }

        public Fdt.Frame.IDtmProxyRoleAccess GetDtmProxyRoleAccess(System.Guid roleId)
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<System.Guid, Fdt.Frame.IDtmProxyRoleAccess>(WrappedObject.GetDtmProxyRoleAccess, roleId);
        }

        public Cynorix.Dtm.IHardwareInformation HardwareInformation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IHardwareInformation>("HardwareInformation", () => WrappedObject.HardwareInformation); }
        }

        public Cynorix.Dtm.DataAccess.IInstanceData InstanceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.DataAccess.IInstanceData>("InstanceData", () => WrappedObject.InstanceData); }
        }

        public Cynorix.Dtm.Network.INetworkData NetworkData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.Network.INetworkData>("NetworkData", () => WrappedObject.NetworkData); }
        }

        public Cynorix.Dtm.Network.IPorts Ports
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.Network.IPorts>("Ports", () => WrappedObject.Ports); }
        }

        public Cynorix.Dtm.IO.IProcessData ProcessData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IO.IProcessData>("ProcessData", () => WrappedObject.ProcessData); }
        }

        public Cynorix.Dtm.IReporting Reporting
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Dtm.IReporting>("Reporting", () => WrappedObject.Reporting); }
        }

        void IDisposable.Dispose()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Dispose);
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
