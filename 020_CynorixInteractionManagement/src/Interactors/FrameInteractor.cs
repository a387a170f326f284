/*
 * Proxies the frame object a DTM receives, exposing its services (audit trail, topology, trace,
 * frame UI and others) only as read-only properties whose reads go through the property
 * interactor. It wraps no events, so its event hook-up overrides are empty.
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
    /// Represents the interactor of type IFrame.
    /// </summary>
    internal class FrameInteractor : Interactor<IFrame>, IFrame
    {
#region IFrame Members
        public IAuditTrail AuditTrail
        {
            // Each getter passes a lambda, so the WrappedObject guard and the read both run inside
            // PropertyGet. Whatever PropertyGet returns reaches the caller; this class does not
            // pass it through CreateChildInteractor.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IAuditTrail>("AuditTrail", () => WrappedObject.AuditTrail); }
        }

        public Version FdtVersion
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Version>("FdtVersion", () => WrappedObject.FdtVersion); }
        }

        public IFrameUi FrameUi
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IFrameUi>("FrameUi", () => WrappedObject.FrameUi); }
        }

        public IPhysicalTopology PhysicalTopology
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IPhysicalTopology>("PhysicalTopology", () => WrappedObject.PhysicalTopology); }
        }

        public IProcessImageValidation ProcessImageValidation
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IProcessImageValidation>("ProcessImageValidation", () => WrappedObject.ProcessImageValidation); }
        }

        public ITopology Topology
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<ITopology>("Topology", () => WrappedObject.Topology); }
        }

        public ITrace Trace
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<ITrace>("Trace", () => WrappedObject.Trace); }
        }


#endregion
#region Interactor overrides

        /// <summary>
        /// Empty because this class wraps no events. Initialize still calls it for a non-null
        /// wrapped object, so it must exist and do nothing.
        /// </summary>
        protected override void AddEventHandlers()
        {

        }

        /// <summary>
        /// Called from OnTerminate only when the interactor was initialized with a non-null object
        /// and is not yet terminated.
        /// </summary>
        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
