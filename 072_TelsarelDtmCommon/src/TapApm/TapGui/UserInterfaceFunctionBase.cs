using System;
using System.Threading.Tasks;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.Functions;
using Telsarel.Dtm.Common.TapApm.TapDtmComponent;
using Cynorix.Dtm.Ui;

namespace Telsarel.Dtm.Common.TapApm.TapGui
{
    /// <summary>
    /// This class provides an abstract base class to implement UI functionality of a TAP-APM DTM.
    /// </summary>
    /// <remarks>
    /// This is the base class for DTMs implemented with the Asynchrounous Programming Model (Task Asynchronous Programming Model (TAP)) contrary to the FDT 2.0 classes that use
    /// the Asynchronous Programming Model (APM).
    /// <para>The async/await syntax used for the implementation offers a simplified way of asynchronous programming that needs fewer lines of code and produces code that is easier to understand, extend, and maintain.</para>
    /// <para>
    /// See http://msdn.microsoft.com/en-us/library/vstudio/hh191442.aspx for more information on TAP.
    /// </para>
    /// </remarks>
    public abstract class UserInterfaceFunctionBase : IUserInterfaceFunction
    {
        /// <summary>
        /// Refer to <see cref="IUserInterfaceFunction"/> documentation.
        /// </summary>
        public abstract UiOperationMode OperationMode { get; }

        public virtual string DtmSystemGuiLabel { get; set; }

        /// <summary>
        /// Null until BeginInitialize runs; it is set only by the private InitializeAsync overload
        /// and is not cleared on close.
        /// </summary>
        protected IUserInterfaceFunctionComponentAsync UserInterfaceFunctionComponent { get; private set; }


        /// <summary>
        /// Refer to <see cref="IUserInterfaceFunction"/> documentation.
        /// </summary>
        public abstract object CreateControl();

        /// <summary>
        /// The default does nothing; override it to react to the UI event.
        /// </summary>
        public virtual void ControlLoaded() { }

        public virtual void InvokeStandardAction(StandardActionId action) { }

        public virtual void InvokeCustomAction(int actionId) { }

        public virtual void PossibleDeadlockDetected(Cynorix.Dtm.CommonComponent.Contract.DtmDiagnosticInformation diagnosticInformation) { }

        protected abstract Task InitializeAsync(IProgress<ProgressInfo> progress);

        protected abstract Task CloseAsync(IProgress<ProgressInfo> progress);

        public IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The component is converted with ToAsync, which selects the private two-argument
            // InitializeAsync overload. That overload stores the component before the abstract one
            // runs.
            return TaskToApm.Begin(InitializeAsync, userInterfaceFunctionComponent.ToAsync(), progress, callback, asyncState);
        }

        public void EndInitialize(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        public IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // Close does not reset UserInterfaceFunctionComponent, so it stays usable inside
            // CloseAsync.
            return TaskToApm.Begin(CloseAsync, progress, callback, asyncState);
        }

        public void EndClose(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        private Task InitializeAsync(IUserInterfaceFunctionComponentAsync userInterfaceFunctionComponent, IProgress<ProgressInfo> progress)
        {
            // Must come before the call below, so overrides of InitializeAsync can already use
            // UserInterfaceFunctionComponent.
            UserInterfaceFunctionComponent = userInterfaceFunctionComponent;
            return InitializeAsync(progress);
        }
    }
}
