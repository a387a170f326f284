namespace Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi
{
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Ui;

    using SydaRio.DtmManager.Gui;

    /// <summary>
    /// Base class for creating the user interface.
    /// </summary>
    public abstract class CompareUiFunctionBase : UiFunctionBase
    {
        #region Fields

        /// <summary>
        /// Holds a viewmodel instance
        /// </summary>
        private CompareUiViewModel _viewModel;

        /// <summary>
        ///  Holds a view instance.
        /// </summary>
        private CompareUiView _view;

        #endregion

        #region Methods

        /// <summary>
        /// When overridden in a derived class creates the WPF user interface for a user interface function.
        /// </summary>
        /// <returns>
        /// A <c>UIElement</c> containing a WPF user interface, if the user interface contains more than one <c>UIElement</c> it
        /// returns a <c>UIElement</c> which is a container for the other ones.
        /// </returns>
        protected override object CreateControl()
        {
            // A new view model is built on every call while the view is reused, so the view model
            // assigned in OnControlLoaded is always the latest one.
            _viewModel = new CompareUiViewModel();
            _viewModel.Initialize(this.UserInterfaceFunctionComponent);

            // The view is created once and then returned again on later calls.
            return _view ?? (_view = new CompareUiView());
        }

        /// <summary>
        /// When overridden in a derived class returns a value indicating the user interface operation mode.
        /// </summary>
        /// <returns>A value indicating the user interface operation mode.</returns>
        protected override UiOperationMode GetOperationMode()
        {
            // The compare screen always runs in project mode.
            return UiOperationMode.ProjectMode;
        }

        /// <summary>
        /// When overridden in a derived class called after the Ui control was loaded.
        /// FDT remarks: Standard implementation calls Initialize().
        /// </summary> 
        /// <remarks>Make sure to call base implementation when override</remarks>
        protected override void OnControlLoaded()
        {
            // The data context is set in a separate operation on the UI thread because WPF objects
            // may only be changed on the thread that owns them.
            var compareUiSetDataContextOp = new DtmOperation("CompareUi_OnControlLoaded", context => { _view.DataContext = _viewModel; });

            // The operation is asynchronous, so the base handler below may run before the data
            // context is set.
            this.UserInterfaceFunctionComponent.DtmOperation.Start(compareUiSetDataContextOp, DtmOperationExecutionType.Async, DtmOperationThreadType.UI);

            // The comment above says the base implementation must be called when this method is
            // overridden.
            base.OnControlLoaded();
        }

        #endregion
    }
}
