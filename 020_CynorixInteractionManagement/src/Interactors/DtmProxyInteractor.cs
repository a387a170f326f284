/*
 * Wraps an IDtmProxy so that each property read, the role-access lookup and disposal reach the
 * wrapped proxy through interactors from InfrastructureService. All members are synchronous and no
 * events are relayed. The label is read-only here, and disposal is exposed twice with identical
 * bodies.
 */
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
    /// Represents the interactor of type IDtmProxy.
    /// </summary>
    internal class DtmProxyInteractor : Interactor<IDtmProxy>, IDtmProxy
    {
#region IDtmProxy Members
        public IComparison Comparison
        {
            // Each getter builds a new property interactor and names its property with a string
            // literal that the compiler does not check against the property.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IComparison>("Comparison", () => WrappedObject.Comparison); }
        }

        public IDeviceData DeviceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDeviceData>("DeviceData", () => WrappedObject.DeviceData); }
        }

        public IDtmMessaging DtmMessaging
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDtmMessaging>("DtmMessaging", () => WrappedObject.DtmMessaging); }
        }

        public string DtmSystemGuiLabel
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<string>("DtmSystemGuiLabel", () => WrappedObject.DtmSystemGuiLabel); }
        }

        public System.Guid DtmSystemTag
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<System.Guid>("DtmSystemTag", () => WrappedObject.DtmSystemTag); }
        }

        public TypeInfo DtmType
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<TypeInfo>("DtmType", () => WrappedObject.DtmType); }
        }

        public IDtmProxyRoleAccess GetDtmProxyRoleAccess(System.Guid roleId)
        {
            // The explicit type arguments convert the WrappedObject.GetDtmProxyRoleAccess method
            // group to a delegate that takes a Guid and returns IDtmProxyRoleAccess. roleId is
            // passed on unchanged.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<System.Guid, IDtmProxyRoleAccess>(WrappedObject.GetDtmProxyRoleAccess, roleId);
        }

        public IHardwareInformation HardwareInformation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IHardwareInformation>("HardwareInformation", () => WrappedObject.HardwareInformation); }
        }

        public IInstanceData InstanceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IInstanceData>("InstanceData", () => WrappedObject.InstanceData); }
        }

        public INetworkData NetworkData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<INetworkData>("NetworkData", () => WrappedObject.NetworkData); }
        }

        public IPorts Ports
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IPorts>("Ports", () => WrappedObject.Ports); }
        }

        public IProcessData ProcessData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IProcessData>("ProcessData", () => WrappedObject.ProcessData); }
        }

        public IReporting Reporting
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IReporting>("Reporting", () => WrappedObject.Reporting); }
        }

        /// <summary>
        /// This explicit implementation runs when Dispose is called through an IDisposable
        /// reference, for example by a using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Dispose);
        }


        /// <summary>
        /// This public Dispose runs when Dispose is called on a DtmProxyInteractor reference. Both
        /// versions forward WrappedObject.Dispose through a synchronous call interactor in the same
        /// way, so a change to one must be mirrored in the other.
        /// </summary>
        public void Dispose()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Dispose);
        }
#endregion
#region Interactor overrides

        /// <summary>
        /// Nothing to subscribe, because the class declares no events.
        /// </summary>
        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
