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

        public INetworkData NetworkData
        {
            get
            {
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("NetworkData", () => WrappedObject.NetworkData);
            }
        }

        public IProcessData ProcessData
        {
            get
            {
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("ProcessData", () => WrappedObject.ProcessData);
            }
        }

        public TypeInfo DtmType
        {
            get
            {
                return InfrastructureService.CreatePropertyInteractor(this).PropertyGet("DtmType", () => WrappedObject.DtmType);
            }
        }

        public void Dispose()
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
