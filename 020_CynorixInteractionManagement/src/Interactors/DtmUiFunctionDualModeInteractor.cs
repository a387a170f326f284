/*
 * Wraps an IDtmUiFunctionNonModal object and serves it under three interfaces: the public members
 * match by signature, so the same members also implement IDtmUiFunctionModal and
 * IDtmUiFunctionDualMode. Outgoing calls pass through interactors from InfrastructureService.
 * Properties use a property interactor keyed by name, and BeginInit and BeginClose use an async
 * call interactor that doubles as the IAsyncResult, recovered and disposed by the matching End
 * method. The remaining methods and disposal use a synchronous call interactor. Events run the
 * other way: AddEventHandlers hooks private Invoke methods onto the wrapped object's three events,
 * and each re-raises its event on this interactor through an event interactor.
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
    /// Represents the interactor of type IDtmUiFunctionNonModal (also IDtmUiFunctionModal, IDtmUiFunctionDualMode).
    /// </summary>
    internal class DtmUiFunctionDualModeInteractor : RootInteractor<IDtmUiFunctionNonModal>, IDtmUiFunctionNonModal, IDtmUiFunctionModal, IDtmUiFunctionDualMode
    {
#region IDtmUiFunctionNonModal Members

        public string DtmSystemGuiLabel
        {
            // The string given to the property interactor matches the property name, as in every
            // property here; rename both together.
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<string>("DtmSystemGuiLabel", () => WrappedObject.DtmSystemGuiLabel); }
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<string>("DtmSystemGuiLabel", v => WrappedObject.DtmSystemGuiLabel = v, value); }
        }

        public TraceEventType TraceLevel
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<TraceEventType>("TraceLevel", () => WrappedObject.TraceLevel); }
            set { InfrastructureService.CreatePropertyInteractor(this).PropertySet<TraceEventType>("TraceLevel", v => WrappedObject.TraceLevel = v, value); }
        }

        public IAsyncResult BeginInit(string dtmRootPath, int functionId, string initData, TypeInfo dtmTypeInfo, IDtmUiMessaging dtmUiMessaging, UserInfo userInfo, IFrame frame, CloseMeRequestHandler closeMeRequestCallback, Guid invokeId, bool showIdentificationArea, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The type arguments list the wrapped BeginInit parameters in order, from dtmRootPath
            // to showIdentificationArea; a signature change must update this list and the
            // arguments together.
            interactor.BeginXyzPa<string, int, string, TypeInfo, IDtmUiMessaging, UserInfo, IFrame, CloseMeRequestHandler, Guid, bool>(WrappedObject.BeginInit, dtmRootPath, functionId, initData, dtmTypeInfo, dtmUiMessaging, userInfo, frame, closeMeRequestCallback, invokeId, showIdentificationArea, progress, callback, asyncState);
            // Returning the interactor as the IAsyncResult is what lets EndInit recover it through
            // CheckAsyncResult.
            return interactor;
        }

        public void EndInit(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The interactor created by BeginInit is disposed here once the wrapped EndInit has
            // completed through EndXyz.
            interactor.EndXyz(WrappedObject.EndInit);
            interactor.Dispose();
        }

        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa(WrappedObject.BeginClose, progress, callback, asyncState);
            return interactor;
        }

        public FunctionResult EndClose(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            // The result is taken from the wrapped EndClose before the interactor is disposed,
            // then returned.
            FunctionResult result = interactor.EndXyz<FunctionResult>(WrappedObject.EndClose);
            interactor.Dispose();
            return result;
        }

        public object CreateControl()
        {
            // The control object comes back untyped, as the synchronous call interactor returns
            // it.
            return InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall<object>(WrappedObject.CreateControl);
        }

        public void ControlLoaded()
        {
            InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(WrappedObject.ControlLoaded);
        }

        /// <summary>
        /// Callers subscribe here, not on the wrapped object; InvokeDataSourceChanged is the only
        /// place this field is used, handing it to the event interactor.
        /// </summary>
        public event DataSourceChangedHandler DataSourceChanged;

        public event ParametersSummaryStateChangedHandler ParametersSummaryStateChanged;

        /// <summary>
        /// Its handler carries two values, a bool and a string, passed through in that order by
        /// InvokeServiceModeActiveChanged.
        /// </summary>
        public event ServiceModeActiveChangedHandler ServiceModeActiveChanged;

        /// <summary>
        /// Read-only: this and the following properties have only a getter, so they expose the
        /// wrapped value through PropertyGet with no set path.
        /// </summary>
        public UiOperationMode OperationMode
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<UiOperationMode>("OperationMode", () => WrappedObject.OperationMode); }
        }

        public ParametersSummaryState CurrentParameterSummaryState
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<ParametersSummaryState>("CurrentParameterSummaryState", () => WrappedObject.CurrentParameterSummaryState); }
        }

        public DataSource CurrentDataSource
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<DataSource>("CurrentDataSource", () => WrappedObject.CurrentDataSource); }
        }

        public IApplicationSpecificActions CustomActions
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IApplicationSpecificActions>("CustomActions", () => WrappedObject.CustomActions); }
        }

        public IStandardActions StandardActions
        {
            get { return InfrastructureService.CreatePropertyInteractor(this).PropertyGet<IStandardActions>("StandardActions", () => WrappedObject.StandardActions); }
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {
            // Each handler is a delegate to a private method of this instance, so the wrapped
            // object holds a reference to this interactor until RemoveEventHandlers runs.
            WrappedObject.DataSourceChanged += new DataSourceChangedHandler(InvokeDataSourceChanged);
            WrappedObject.ParametersSummaryStateChanged += new ParametersSummaryStateChangedHandler(InvokeParametersSummaryStateChanged);
            WrappedObject.ServiceModeActiveChanged += new ServiceModeActiveChangedHandler(InvokeServiceModeActiveChanged);
        }

        protected override void RemoveEventHandlers()
        {
            // A new delegate instance still removes the one added earlier, because delegates
            // compare equal when they bind the same method on the same instance; skipping this
            // would leave the wrapped object calling into this interactor.
            WrappedObject.DataSourceChanged -= new DataSourceChangedHandler(InvokeDataSourceChanged);
            WrappedObject.ParametersSummaryStateChanged -= new ParametersSummaryStateChangedHandler(InvokeParametersSummaryStateChanged);
            WrappedObject.ServiceModeActiveChanged -= new ServiceModeActiveChangedHandler(InvokeServiceModeActiveChanged);
        }

        /// <summary>
        /// Disposing the interactor disposes the wrapped object too, when it is disposable.
        /// </summary>
        protected override void Dispose()
        {
            var disposable = WrappedObject as IDisposable;
            if (disposable != null)
            {
                // Disposal goes through a synchronous call interactor like any other forwarded
                // call; a wrapped object that is not IDisposable is left alone.
                InfrastructureService.CreateSynchronousCallInteractor(this).MethodCall(disposable.Dispose);
            }
        }
        #endregion
        #region event invocation methods

        private void InvokeDataSourceChanged(DataSource newDataSource)
        {
            // Passes the event name, this interactor's own DataSourceChanged field and the
            // unchanged argument to an event interactor, so subscribers on this interactor receive
            // what the wrapped object raised.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<DataSource>("DataSourceChanged", DataSourceChanged, newDataSource);
        }

        private void InvokeParametersSummaryStateChanged(ParametersSummaryState newSummaryState)
        {
            // Same forwarding as for DataSourceChanged, with the new summary state as the single
            // argument.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<ParametersSummaryState>("ParametersSummaryStateChanged", ParametersSummaryStateChanged, newSummaryState);
        }

        private void InvokeServiceModeActiveChanged(bool serviceModeIsActive, string descriptor)
        {
            // The two type arguments follow the handler's order, the service mode flag first and
            // the descriptor second.
            InfrastructureService.CreateEventInteractor(this).EventInvoke<bool, string>("ServiceModeActiveChanged", ServiceModeActiveChanged, serviceModeIsActive, descriptor);
        }
        #endregion
    }
}
