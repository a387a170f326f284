/*
 * Implements IUserInterfaceFunction explicitly and passes each interface call to a protected hook
 * that derived UI functions override. BeginInitialize stores the component, wraps Initialize in a
 * ManualDtmOperation and starts it as a blocking operation on the component's DtmOperation.
 * EndInitialize then waits on that operation and disposes it. BeginClose and EndClose do the same
 * for Close. BeginClose reads the component stored by BeginInitialize, so BeginInitialize must run
 * first.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace SydaRio.DtmManager.Gui
{
    public abstract class UiFunctionBase : IUserInterfaceFunction
    {
        #region Properties

        /// <summary>
        /// Stays null until BeginInitialize succeeds; a null argument throws before this is
        /// assigned.
        /// </summary>
        protected IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// The default marks the operation completed at once. An override gets the same operation
        /// and the progress callback passed to BeginInitialize, and is responsible for completing
        /// it.
        /// </summary>
        protected virtual void Initialize( ManualDtmOperation operation, Fdt.ProgressCallback progress )
        {
            operation.SetCompleted();
        }

        protected virtual void Close( ManualDtmOperation operation, Fdt.ProgressCallback progress )
        {
            operation.SetCompleted();
        }

        /// <summary>
        /// Whatever this returns goes unchanged to callers of IUserInterfaceFunction.CreateControl.
        /// </summary>
        protected abstract object CreateControl();

        protected virtual void HandleApply()
        {
        }

        protected virtual void HandleClose()
        {
        }

        protected virtual void HandleHelp()
        {
        }

        /// <summary>
        /// Gets the actionId exactly as passed to InvokeCustomAction; the default ignores it.
        /// </summary>
        protected virtual void HandleCustomAction( int actionId )
        {
        }

        /// <summary>
        /// Read on every access to IUserInterfaceFunction.OperationMode; the result is not cached.
        /// </summary>
        protected abstract UiOperationMode GetOperationMode();

        protected virtual void OnControlLoaded()
        {
        }

        #region IUserInterfaceFunction Members

        /// <summary>
        /// A plain auto-property; no other member of this class reads it.
        /// </summary>
        string IUserInterfaceFunction.DtmSystemGuiLabel { get; set; }

        UiOperationMode IUserInterfaceFunction.OperationMode
        {
            get { return GetOperationMode(); }
        }

        System.IAsyncResult IUserInterfaceFunction.BeginInitialize( IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, System.AsyncCallback callback, object asyncState )
        {
            if ( userInterfaceFunctionComponent == null )
            {
                throw new ArgumentNullException( "userInterfaceFunctionComponent" );
            }

            // Store the functionComponent as a property
            this.UserInterfaceFunctionComponent = userInterfaceFunctionComponent;

            // The delegate captures progress so that Initialize gets the caller's callback. The
            // callback and asyncState go to the operation, which is also returned as the
            // IAsyncResult.
            ManualDtmOperation operation = new ManualDtmOperation( "Initialize", delegate( ManualDtmOperation op )
            {
                this.Initialize( op, progress );
            }, callback, asyncState );
            userInterfaceFunctionComponent.DtmOperation.Start( operation, DtmOperationExecutionType.Blocking );
            // Block the DTM Operation on purpose, because the default implementation does not
            // need two operations to run at the same time.
            // Further, it prevents reentrant issues and the Frame does not have to check for a 
            // deadlock situation.

            return operation;
        }

        void IUserInterfaceFunction.EndInitialize( System.IAsyncResult asyncResult )
        {
            // Only a ManualDtmOperation is accepted, such as the one BeginInitialize returns. Any
            // other IAsyncResult, or null, throws ArgumentException.
            ManualDtmOperation operation = asyncResult as ManualDtmOperation;
            if ( operation == null )
            {
                throw new ArgumentException( String.Format( System.Globalization.CultureInfo.InvariantCulture, "Could not interpret the asynchronous result." ), "asyncResult" );
            }

            operation.Wait();

            operation.Dispose();
        }

        System.IAsyncResult IUserInterfaceFunction.BeginClose( ProgressCallback progress, System.AsyncCallback callback, object asyncState )
        {
            ManualDtmOperation operation = new ManualDtmOperation( "Close", delegate( ManualDtmOperation op )
            {
                this.Close( op, progress );
            }, callback, asyncState );
            // Depends on the component stored by BeginInitialize; before that call, this property
            // is null.
            UserInterfaceFunctionComponent.DtmOperation.Start( operation, DtmOperationExecutionType.Blocking );
            // Block the DTM Operation on purpose, because the default implementation does not
            // need two operations to run at the same time.
            // Further, it prevents reentrant issues and the Frame does not have to check for a 
            // deadlock situation.

            return operation;
        }

        void IUserInterfaceFunction.EndClose( System.IAsyncResult asyncResult )
        {
            // As with EndInitialize, a result that is not a ManualDtmOperation throws
            // ArgumentException.
            ManualDtmOperation operation = asyncResult as ManualDtmOperation;
            if ( operation == null )
            {
                throw new ArgumentException( String.Format( System.Globalization.CultureInfo.InvariantCulture, "Could not interpret the asnyc result." ), "asyncResult" );
            }

            operation.Wait();
            operation.Dispose();
        }

        void IUserInterfaceFunction.ControlLoaded()
        {
            OnControlLoaded();
        }

        object IUserInterfaceFunction.CreateControl()
        {
            return CreateControl();
        }

        void IUserInterfaceFunction.InvokeCustomAction( int actionId )
        {
            HandleCustomAction( actionId );
        }

        void IUserInterfaceFunction.InvokeStandardAction( StandardActionId action )
        {
            switch ( action )
            {
                case StandardActionId.Apply:
                    HandleApply();
                    break;

                case StandardActionId.Close:
                    HandleClose();
                    break;

                case StandardActionId.Help:
                    HandleHelp();
                    break;
                // Any other StandardActionId value is ignored silently.
                default:
                    break;
            }
        }

        /// <summary>
        /// The deadlock notification is ignored, and no hook is offered to derived classes.
        /// </summary>
        void IUserInterfaceFunction.PossibleDeadlockDetected( Cynorix.Dtm.CommonComponent.Contract.DtmDiagnosticInformation diagnosticInformation )
        {
        }

        #endregion

        #endregion
    }
}
