/*
 * Stands in for an IProcessData object. Process data is fetched asynchronously through an
 * IAsyncCallInteractor, with no progress and no cancel. SetIOSignalInfo runs synchronously through
 * a call interactor. ProcessDataChanged of the wrapped object is re-raised through an event
 * interactor.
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
    /// Represents the interactor of type IProcessData.
    /// </summary>
    internal class ProcessDataInteractor : Interactor<IProcessData>, IProcessData
    {
#region IProcessData Members
        public IAsyncResult BeginGetProcessData(Guid protocolId, AsyncCallback callback, object asyncState)
        {
            // The wrapped Begin method takes no progress callback, so a null is passed, cast to
            // ProgressCallback to give it a type.
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, (ProgressCallback)null, callback, asyncState);
            // BeginXyzA<Guid> fits a Begin method with one argument and no progress callback.
            interactor.BeginXyzA<Guid>(WrappedObject.BeginGetProcessData, protocolId, callback, asyncState);
            return interactor;
        }

        public ProcessDataInfo EndGetProcessData(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            ProcessDataInfo result = interactor.EndXyz<ProcessDataInfo>(WrappedObject.EndGetProcessData);
            // Disposed only after the result has been read; the result is then returned.
            interactor.Dispose();
            return result;
        }

        public event ProcessDataChangedEventHandler ProcessDataChanged;

        public void SetIOSignalInfo(Guid protocolId, string id, string frameApplicationTag, bool isLocked)
        {
            // Uses the four-argument Action overload; the string and bool arguments pass
            // CheckArgument unchanged because they are not interface types.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<Guid, string, string, bool>(WrappedObject.SetIOSignalInfo, protocolId, id, frameApplicationTag, isLocked);
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            WrappedObject.ProcessDataChanged += new ProcessDataChangedEventHandler(InvokeProcessDataChanged);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.ProcessDataChanged -= new ProcessDataChangedEventHandler(InvokeProcessDataChanged);

        }
        #endregion
        #region IProcessData event invocation

        /// <summary>
        /// Called for the wrapped object's event; the list of changed IO signal references goes
        /// through the event interactor to this object's subscribers.
        /// </summary>
        private void InvokeProcessDataChanged(Guid dtmSystemTag, Guid protocolId, FdtList<IdReference> changedIOSignalInfos)
        {
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, Guid, FdtList<IdReference>>("ProcessDataChanged", ProcessDataChanged, dtmSystemTag, protocolId, changedIOSignalInfos);
        }

        #endregion
    }
}
