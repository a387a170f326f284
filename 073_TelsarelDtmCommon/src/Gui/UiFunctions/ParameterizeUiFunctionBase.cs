using System;
using System.Diagnostics.CodeAnalysis;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager;
using SydaRio.DtmManager.Gui;
using System.Windows;

namespace Telsarel.Dtm.Common.Gui.UiFunctions
{
    /// <summary>
    /// The base class for the ParameterizeUiFunctionBase.
    /// </summary>
    public abstract class ParameterizeUiFunctionBase : UiFunctionBase
    {
        private readonly Func<FrameworkElement> _viewCreator;
        private readonly IUiFunctionViewModel _viewModel;
        private FrameworkElement _uiControl;

        /// <summary>
        /// Base class of the DTM ParameterizeUi function. Forwards incoming events
        /// to the associated view model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="viewCreator">The view creator function to create the instance of the users interface.</param>
        protected ParameterizeUiFunctionBase(IUiFunctionViewModel viewModel, Func<FrameworkElement> viewCreator)
        {
            _viewModel = viewModel;
            _viewCreator = viewCreator;
        }

        /// <summary>
        /// Closes the DTM UI on best of its knowledge and belief.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <param name="progress">The progress.</param>
        protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
        {
            this._viewModel.PerformCloseOperation(operation, progress);
        }

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <returns>
        /// A Control object.
        /// </returns>
        protected override object CreateControl()
        {
            // The view is created once and cached; the host may ask several times and gets the
            // same instance back.
            return _uiControl ?? (_uiControl = _viewCreator());
        }

        /// <summary>
        /// Gets the DTM UI operation mode.
        /// </summary>
        /// <returns>
        /// A value of UiOperationMode
        /// </returns>
        protected override UiOperationMode GetOperationMode()
        {
            // Only an offline function is editable; any other operation mode opens the UI
            // read-only.
            return _viewModel.OperationMode == OperationMode.Offline
                       ? UiOperationMode.NormalMode
                       : UiOperationMode.ReadOnly;
        }

        /// <summary>
        /// Handles the apply event.
        /// </summary>
        protected override void HandleApply()
        {
            _viewModel.HandleApply();
        }

        /// <summary>
        /// Handles the close event.
        /// </summary>
        protected override void HandleClose()
        {
            _viewModel.HandleClose();
        }

        /// <summary>
        /// Handles the custom action.
        /// </summary>
        /// <param name="actionId">The action id.</param>
        protected override void HandleCustomAction(int actionId)
        {
            _viewModel.HandleCustomAction(actionId);
        }

        /// <summary>
        /// Handles the help event.
        /// </summary>
        protected override void HandleHelp()
        {
            _viewModel.HandleHelp();
        }

        /// <summary>
        /// Initializes the dtmUi.
        /// </summary>
        /// <param name="operation">The manual dtm operation object created by the host.</param>
        /// <param name="progress">The progress containing percent complete and progress information.</param>
        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            this._viewModel.Initialize(this.UserInterfaceFunctionComponent);
            // Completed synchronously once the view model is initialized; nothing here reports
            // progress.
            operation.SetCompleted();
        }

        /// <summary>
        /// Called when the associated control is loaded.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "Not sure how dtmOperation should be disposed.")]
        protected override void OnControlLoaded()
        {
            // loading of control is executed as DtmOperation. This step can be replaced by threading/dispatching. Then it is not necessary to use DtmOperations.
            DtmOperation dtmOperation = new DtmOperation("ControlLoaded", context =>
                                                       {
                                                           // DataContext is assigned on the UI thread by the
                                                           // synchronous operation, which is needed because the
                                                           // control is a WPF element; it relies on
                                                           // CreateControl having already run, since _uiControl
                                                           // would otherwise be null.
                                                           _uiControl.DataContext = _viewModel;
                                                       });
            this.UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.UiThread);
        }
    }
}
