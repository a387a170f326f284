/*
 * Abstract base for a user interface function. Derived classes supply the control, the actions and
 * the synchronous Initialize and Close steps, and this class runs those two steps as background
 * DtmOperations in the Begin/End asynchronous pattern. BeginInitialize stores the component that
 * BeginClose later uses, so BeginInitialize must run first. Each End method hands the IAsyncResult
 * from its Begin counterpart to DtmOperation.End.
 */
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;
using System;
using SydaRio.DtmManager.ParameterExposure;
using Fdt;

#pragma warning disable 1591
namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// This base class may be used to implement user interfaces.
    /// </summary>
    public abstract class UserInterfaceFunctionBase : IUserInterfaceFunction
    {
        // Implementation of interface IUserInterfaceFunction methods.

        #region OperationMode property
        public abstract UiOperationMode OperationMode { get; }
        #endregion
        #region CreateControl() method

        public abstract object CreateControl();
        #endregion
        #region ControlLoaded() method

        public abstract void ControlLoaded();
        #endregion
        #region InvokeStandardAction(StandardActionId) method

        public abstract void InvokeStandardAction(StandardActionId action);
        #endregion
        #region InvokeCustomAction(int) method

        public abstract void InvokeCustomAction(int actionId);
        #endregion
        #region PossibleDeadlockDetected(DtmDiagnosticInformation) method

        public abstract void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation);
        #endregion
        #region Initialize(ProgressCallback) method

        /// <summary>
        /// Runs inside the background operation started by BeginInitialize, after the component has
        /// already been stored.
        /// </summary>
        protected abstract void Initialize(ProgressCallback progress);
        #endregion
        #region Close(ProgressCallback) method

        /// <summary>
        /// Runs inside the background operation started by BeginClose.
        /// </summary>
        protected abstract void Close(ProgressCallback progress);
        #endregion

        /// <summary>
        /// Stays null until BeginInitialize sets it, and BeginClose dereferences it.
        /// </summary>
        protected IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }

        // Implementation of IUserInterfaceFunction members with default implementations.

        #region DtmSystemGuiLabel property
        /// <summary>
        /// This is the default implementation of the label of the system GUI, which displays DTM's in frames.
        /// Inheriting classes may overwrite this implementation by implementing
        /// inherriting from <see cref="IUserInterfaceFunction"/> and overwritting this property.
        /// </summary>
        public virtual string DtmSystemGuiLabel { get; set; }
        #endregion
        #region BeginInitialize(UserInterfaceFunctionComponent, ProgressCallback, AsyncCallback, object) method

        public virtual IAsyncResult BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent,
                                                    ProgressCallback progress, AsyncCallback callback,
                                                    object asyncState)
        {
            // Stored before the operation starts, so Initialize can already read
            // UserInterfaceFunctionComponent.
            UserInterfaceFunctionComponent = userInterfaceFunctionComponent;
            // The callback and state go to the operation, and the operation itself is returned as
            // the IAsyncResult that the caller later passes to EndInitialize.
            var operation = new DtmOperation("Initialize", context => Initialize(progress), callback, asyncState);
            userInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Background);
            return operation;
        }
        #endregion
        #region EndInitialize(IAsyncResult) method
        public virtual void EndInitialize(IAsyncResult asyncResult)
        {
            // Hands the IAsyncResult, which BeginInitialize returned as its DtmOperation, to
            // DtmOperation.End.
            DtmOperation.End(asyncResult);
        }
        #endregion
        #region BeginClose(ProgressCallback, AsyncCallback, object) method

        public virtual IAsyncResult BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new DtmOperation("Close", context => Close(progress), callback, asyncState);
            // Uses the component saved by BeginInitialize rather than taking one as an argument.
            UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Background);
            return operation;
        }
        #endregion
        #region EndClose(IAsyncResult) method
        public virtual void EndClose(IAsyncResult asyncResult)
        {
            // Hands the operation that BeginClose returned to DtmOperation.End.
            DtmOperation.End(asyncResult);
        }
        #endregion
    }
}
#pragma warning restore 1591
