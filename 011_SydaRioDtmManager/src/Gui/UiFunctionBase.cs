namespace SydaRio.DtmManager.Gui
{
    using System;
    using System.Globalization;

    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Contract.UserInterface;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Functions;
    using Cynorix.Dtm.Ui;

    /// <summary>
    /// This class acts as a base class for all UI Functions in MeasureMaster
    /// DTM.
    /// </summary>
    /// <remarks>
    /// This class serves as an implementation of <see cref="IUserInterfaceFunction"/>
    /// and provides an implementation of the functions needed to interact with
    /// the FDT Frame Application. In addition to providing this base functionality, 
    /// the class handles the common initialize and close operations.
    /// </remarks>
    public abstract class UiFunctionBase : IUserInterfaceFunction
    {
        #region IUserInterfaceFunction Members

        /// <summary>
        /// Gets or sets the user interface function component.
        /// </summary>
        /// <value>
        /// A reference to the user interface function component that is related to the
        /// user interface function instance.
        /// </value>
        protected IUserInterfaceFunctionComponent UserInterfaceFunctionComponent { get; private set; }

        string IUserInterfaceFunction.DtmSystemGuiLabel { get; set; }

        UiOperationMode IUserInterfaceFunction.OperationMode
        {
            get
            {
                return this.GetOperationMode();
            }
        }

        IAsyncResult IUserInterfaceFunction.BeginInitialize(IUserInterfaceFunctionComponent userInterfaceFunctionComponent, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            if (userInterfaceFunctionComponent == null)
            {
                throw new ArgumentNullException("userInterfaceFunctionComponent");
            }

            // The component is stored before the operation starts, because BeginClose later uses
            // it; calling BeginClose before BeginInitialize therefore throws.
            this.UserInterfaceFunctionComponent = userInterfaceFunctionComponent;

            // The work runs inside a manual DTM operation, which stays open until Initialize calls
            // SetCompleted, so an override must complete the operation or EndInitialize waits
            // forever.
            var operation = new ManualDtmOperation("Initialize", op => this.Initialize(op, progress), callback, asyncState);
            // Serialized execution makes this operation run in order with the component's other
            // serialized operations rather than alongside them.
            userInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Serialized);
            return operation;
        }

        void IUserInterfaceFunction.EndInitialize(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation;
            if (operation == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Could not interpret the asynchronous result.", new object[0]), "asyncResult");
            }

            // The End methods block until the operation completes and then dispose it, so each
            // IAsyncResult must be ended exactly once.
            operation.Wait();
            operation.Dispose();
        }

        IAsyncResult IUserInterfaceFunction.BeginClose(ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            var operation = new ManualDtmOperation("Close", op => this.Close(op, progress), callback, asyncState);
            this.UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Serialized);
            return operation;
        }

        void IUserInterfaceFunction.EndClose(IAsyncResult asyncResult)
        {
            var operation = asyncResult as ManualDtmOperation;
            if (operation == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Could not interpret the asnyc result.", new object[0]), "asyncResult");
            }

            operation.Wait();
            operation.Dispose();
        }

        void IUserInterfaceFunction.ControlLoaded()
        {
            this.OnControlLoaded();
        }

        object IUserInterfaceFunction.CreateControl()
        {
            return this.CreateControl();
        }

        void IUserInterfaceFunction.InvokeCustomAction(int actionId)
        {
            this.HandleCustomAction(actionId);
        }

        void IUserInterfaceFunction.InvokeStandardAction(StandardActionId action)
        {
            // Standard action ids not listed here are ignored.
            switch (action)
            {
                case StandardActionId.Apply:
                    this.HandleApply();
                    break;
                case StandardActionId.Close:
                    this.HandleClose();
                    break;
                case StandardActionId.Help:
                    this.HandleHelp();
                    break;
                default:
                    break;
            }
        }

        void IUserInterfaceFunction.PossibleDeadlockDetected(Cynorix.Dtm.CommonComponent.Contract.DtmDiagnosticInformation diagnosticInformation)
        {
        }

        /// <summary>
        /// The virtual method that can be overridden by the deriving classes to 
        /// provide the real implementation for the <see cref="IUserInterfaceFunction.BeginInitialize"/>.
        /// </summary>
        /// <param name="operation">A reference to the <see cref="ManualDtmOperation"/>.</param>
        /// <param name="progress">A reference to the <see cref="ProgressCallback"/>.</param>
        protected virtual void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            // The base implementation completes at once; overrides that do not call the base must
            // call SetCompleted themselves.
            operation.SetCompleted();
        }

        /// <summary>
        /// The virtual method that can be overridden by the deriving classes to 
        /// provide the real implementation for the <see cref="IUserInterfaceFunction.BeginClose"/>.
        /// </summary>
        /// <param name="operation">A reference to the <see cref="ManualDtmOperation"/>.</param>
        /// <param name="progress">A reference to the <see cref="ProgressCallback"/>.</param>
        protected virtual void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            // As with Initialize, an override must complete the operation, otherwise EndClose
            // blocks.
            operation.SetCompleted();
        }

        #endregion

        #region Methods

        protected abstract object CreateControl();

        protected abstract UiOperationMode GetOperationMode();

        /// <summary>
        /// The virtual method that can be overridden by the deriving classes to 
        /// provide the real implementation for the <see cref="IUserInterfaceFunction.InvokeStandardAction"/>.
        /// </summary>
        protected virtual void HandleApply()
        {
        }

        /// <summary>
        /// The virtual method that can be overridden by the deriving classes to 
        /// provide the real implementation for the <see cref="IUserInterfaceFunction.InvokeStandardAction"/>.
        /// </summary>
        protected virtual void HandleClose()
        {
        }

        /// <summary>
        /// The virtual method that can be overridden by the deriving classes to 
        /// provide the real implementation for the <see cref="IUserInterfaceFunction.InvokeStandardAction"/>.
        /// </summary>
        protected virtual void HandleHelp()
        {
        }

        /// <summary>
        /// The virtual method that can be overridden by the deriving classes to 
        /// provide the real implementation for the <see cref="IUserInterfaceFunction.InvokeCustomAction"/>.
        /// </summary>
        protected virtual void HandleCustomAction(int actionId)
        {
        }

        /// <summary>
        /// The virtual method that can be overridden by the deriving classes to 
        /// provide the real implementation for the <see cref="IUserInterfaceFunction.ControlLoaded"/>.
        /// </summary>
        protected virtual void OnControlLoaded()
        {
        }

        #endregion
    }
}
