/*
 * Stands in for an IProcessImage object. Reading and writing the process image run as asynchronous
 * calls: Begin creates an IAsyncCallInteractor and returns it, and End finds it again through
 * CheckAsyncResult and disposes it after the wrapped End method. Only reading can be cancelled.
 * BusMasterInfo, SetIOSignalInfo and ProcessImageChanged go through property, synchronous call and
 * event interactors.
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
    /// Represents the interactor of type IProcessImage.
    /// </summary>
    internal class ProcessImageInteractor : Interactor<IProcessImage>, IProcessImage
    {
#region IProcessImage Members
        public System.IAsyncResult BeginGetProcessImageInfo(string masterId, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // BeginXyzPa<string> matches a Begin method with one argument, masterId, followed by
            // progress, callback and state.
            interactor.BeginXyzPa<string>(WrappedObject.BeginGetProcessImageInfo, masterId, progress, callback, asyncState);
            return interactor;
        }

        public System.IAsyncResult BeginSetProcessImageInfo(string masterId, ProcessImageInfo processImageDescription, ProgressCallback progress, System.AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The two arguments before the callbacks select BeginXyzPa<string, ProcessImageInfo>.
            interactor.BeginXyzPa<string, ProcessImageInfo>(WrappedObject.BeginSetProcessImageInfo, masterId, processImageDescription, progress, callback, asyncState);
            return interactor;
        }

        public FdtList<BusMasterInfo> BusMasterInfo
        {
            // Each read and each write gets its own property interactor, so both are logged and
            // the value passes CheckArgument in both directions.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<FdtList<BusMasterInfo>>("BusMasterInfo", () => WrappedObject.BusMasterInfo); }
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<FdtList<BusMasterInfo>>("BusMasterInfo", v => WrappedObject.BusMasterInfo = v, value); }
        }

        public void CancelGetProcessImageInfo(System.IAsyncResult asyncResult)
        {
            // Cancel does not dispose the interactor; EndGetProcessImageInfo does.
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelGetProcessImageInfo);
        }

        public ProcessImageInfo EndGetProcessImageInfo(System.IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            ProcessImageInfo result = interactor.EndXyz<ProcessImageInfo>(WrappedObject.EndGetProcessImageInfo);
            // The result is kept in a local so the interactor can be disposed before it is
            // returned.
            interactor.Dispose();
            return result;
        }

        public void EndSetProcessImageInfo(System.IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            interactor.EndXyz(WrappedObject.EndSetProcessImageInfo);
            // There is no result to return; the interactor is disposed once the wrapped End method
            // returns.
            interactor.Dispose();
        }

        public event ProcessImageChangedEventHandler ProcessImageChanged;

        public void SetIOSignalInfo(string id, string frameApplicationTag, bool isLocked)
        {
            // Unlike IProcessData.SetIOSignalInfo, this one has no protocolId, so the
            // three-argument overload is used.
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<string, string, bool>(WrappedObject.SetIOSignalInfo, id, frameApplicationTag, isLocked);
        }


#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            // Forwards the wrapped object's single event; RemoveEventHandlers removes the same
            // handler.
            WrappedObject.ProcessImageChanged += new ProcessImageChangedEventHandler(InvokeProcessImageChanged);

        }

        protected override void RemoveEventHandlers()
        {
            WrappedObject.ProcessImageChanged -= new ProcessImageChangedEventHandler(InvokeProcessImageChanged);

        }
        #endregion
        #region IProcessImage event invocation

        private void InvokeProcessImageChanged(Guid dtmSystemTag, string masterId, FdtList<IdReference> changedProcessImageItems)
        {
            // The masterId and the changed item references of the wrapped event are passed to the
            // event interactor with the current ProcessImageChanged subscribers.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<Guid, string, FdtList<IdReference>>("ProcessImageChanged", ProcessImageChanged, dtmSystemTag, masterId, changedProcessImageItems);
        }

        #endregion
    }
}
