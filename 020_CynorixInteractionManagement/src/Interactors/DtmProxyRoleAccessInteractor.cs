/*
 * Exposes an IDtmProxyRoleAccess by forwarding its six property reads and its disposal to the
 * wrapped object through interactors from InfrastructureService. Each access creates its own
 * property or synchronous call interactor, and no events are relayed.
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
    /// Represents the interactor of type IDtmProxyRoleAccess.
    /// </summary>
    internal class DtmProxyRoleAccessInteractor : Interactor<IDtmProxyRoleAccess>, IDtmProxyRoleAccess
    {
#region IDtmProxyRoleAccess Members
        public IComparison Comparison
        {
            // The string literal repeats the property name and is not checked by the compiler. The
            // getters below follow the same pattern, each with a new interactor per read.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IComparison>("Comparison", () => WrappedObject.Comparison); }
        }

        public IDeviceData DeviceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IDeviceData>("DeviceData", () => WrappedObject.DeviceData); }
        }

        public IInstanceData InstanceData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IInstanceData>("InstanceData", () => WrappedObject.InstanceData); }
        }

        public INetworkData NetworkData
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<INetworkData>("NetworkData", () => WrappedObject.NetworkData); }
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
        /// The class forwards disposal only through this explicit IDisposable implementation. It
        /// runs when Dispose is called via an IDisposable reference, such as in a using statement,
        /// and passes the wrapped object's Dispose to a synchronous call interactor.
        /// </summary>
        void IDisposable.Dispose()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.Dispose);
        }


#endregion
#region Interactor overrides

        /// <summary>
        /// Empty because the class has no events to relay.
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
