/*
 * Wraps an IDeviceCustomConfiguration with two asynchronous operations, enabling parameters and
 * getting all data info, each split into Begin and End. The Begin methods create an async call
 * interactor without a progress callback, start the wrapped call through it and return it as the
 * IAsyncResult. The End methods recover it with CheckAsyncResult, finish the call and dispose it.
 * This class has no cancel methods and relays no events.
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
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type IDeviceCustomConfiguration.
    /// </summary>
    internal class DeviceCustomConfigurationInteractor : Interactor<IDeviceCustomConfiguration>, IDeviceCustomConfiguration
    {
        public IAsyncResult BeginEnableParameters(FdtList<IdReference> accessibleDataItemIds, AsyncCallback callback, object asyncState)
        {
            // The wrapped operation takes no progress callback, so a null cast to ProgressCallback
            // is passed to select that factory overload.
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA<FdtList<IdReference>>(WrappedObject.BeginEnableParameters, accessibleDataItemIds, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginGetAllDataInfo(AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            interactor.BeginXyzA(WrappedObject.BeginGetAllDataInfo, callback, asyncState);
            return interactor;
        }

        public void EndEnableParameters(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // EndEnableParameters yields no result, so the untyped EndXyz is used before disposal.
            interactor.EndXyz(WrappedObject.EndEnableParameters);
            interactor.Dispose();
        }

        public DataInfo EndGetAllDataInfo(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            DataInfo result = interactor.EndXyz<DataInfo>(WrappedObject.EndGetAllDataInfo);
            interactor.Dispose();
            return result;
        }

#region IDeviceCustomConfiguration Members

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
