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
    /// Represents the interactor of type ICommunicationChannelProxy.
    /// </summary>
    internal class CommunicationChannelProxyInteractor : Interactor<ICommunicationChannelProxy>, ICommunicationChannelProxy
    {
#region ICommunicationChannelProxy Members
        public Cynorix.Communication.ICommunication Communication
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Communication.ICommunication>("Communication", () => WrappedObject.Communication); }
        }

        public Cynorix.Communication.IScanning Scanning
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Communication.IScanning>("Scanning", () => WrappedObject.Scanning); }
        }

        public Cynorix.Communication.ISubscription Subscription
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Cynorix.Communication.ISubscription>("Subscription", () => WrappedObject.Subscription); }
        }

        public Fdt.FdtList<Fdt.BusCategory> SupportedProtocols
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<Fdt.FdtList<Fdt.BusCategory>>("SupportedProtocols", () => WrappedObject.SupportedProtocols); }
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
