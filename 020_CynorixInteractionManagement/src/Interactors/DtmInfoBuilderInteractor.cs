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
    /// Represents the interactor of type IDtmInfoBuilder.
    /// </summary>
    internal class DtmInfoBuilderInteractor : RootInteractor<IDtmInfoBuilder>, IDtmInfoBuilder
    {
#region IDtmInfoBuilder Members

        public DtmInfo GetDtmInfo()
        {
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.GetDtmInfo);
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }

        /// <summary>
        /// Disposing the interactor disposes the wrapped object too, when it is disposable.
        /// </summary>
        protected override void Dispose()
        {
            var disposable = WrappedObject as IDisposable;
            if (disposable != null)
            {
                InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(disposable.Dispose);
            }
        }
        #endregion
    }
}
