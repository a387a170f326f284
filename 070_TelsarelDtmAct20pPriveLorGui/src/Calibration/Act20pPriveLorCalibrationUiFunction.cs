using System.Windows;
using System.Windows.Controls;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;
using Telsarel.Dtm.Act20pPriveLor.Shared.Definitions;
namespace Telsarel.Dtm.Act20pPriveLor.Gui.Calibration
{
    /// <summary>
    ///     Defines the calibration user interface function inside the DTM and provides the user interface component used to create the associated user interface.
    ///     This class receives an instance of <see cref="Act20pPriveLorCalibrationUiViewModel" />.
    /// </summary>
    [DtmUserInterfaceFunctionControl(Fdt.Deployment.UiControlType.WPF, IsModal = true)]
    [DtmUserInterfaceFunction(StandardFunctions.CalibrationForAdvancedUsers)]
    public class Act20pPriveLorCalibrationUiFunction : UiFunctionBase
    {
        private readonly Act20pPriveLorCalibrationUiViewModel _viewModel;

        private Act20pPriveLorCalibrationViewControl _uiControl;

        /// <summary>
        ///     Initializes a new instance of the <see cref="Act20pPriveLorCalibrationUiFunction" /> class.
        /// </summary>
        public Act20pPriveLorCalibrationUiFunction()
        {           
            // The view model is created once per function instance, before any control exists, so
            // Initialize can prepare it before it becomes the data context.
            _viewModel = new Act20pPriveLorCalibrationUiViewModel();
        }

        /// <summary>
        ///     Creates the calibration user interface.
        /// </summary>
        /// <returns>Content for the calibration user interface</returns>
        protected override object CreateControl()
        {
            // Repeated calls return the same control, so OnControlLoaded binds the instance that
            // was actually shown.
            return _uiControl ?? (_uiControl = new Act20pPriveLorCalibrationViewControl());
        }

        /// <summary> 
        ///     Gets the operation mode of this user interface.
        /// </summary>
        /// <returns>Application operation mode</returns>
        protected override UiOperationMode GetOperationMode()
        {
            return UiOperationMode.Online;
        }

        /// <summary>
        ///     Creation of the user interface and DTM initialization is done concurrently: Creation  => ClientSideThread; DTM initialization => LongRunningServerSideThread
        ///     For the calibration page we have to make sure that the user interface waits for the DTM initialization. Due to this reason
        ///     the user interface data context will be set once the user interface was loaded.
        /// </summary>
        protected override void OnControlLoaded()
        {
            // The operation ignores its context and only binds the view model. It reads
            // _uiControl, so CreateControl must have run before this point.
            var dtmOperation = new DtmOperation("ControlLoaded", context => { _uiControl.DataContext = _viewModel; });

            // The binding operation is requested to run synchronously and to wait for completion.
            UserInterfaceFunctionComponent.DtmOperation.Start(dtmOperation, DtmOperationExecutionType.Synchronous, DtmOperationThreadType.WaitForCompletion);
        }

        /// <summary>
        ///     Initializes the view model.
        /// </summary>
        /// <param name="operation"></param>
        /// <param name="progress"></param>
        protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
        {
            // Initialize view model for calibration page.
            _viewModel.Initialize(UserInterfaceFunctionComponent);
            // The operation is completed only after the view model has initialized. If Initialize
            // throws, this line is never reached.
            operation.SetCompleted();
        }
    }
}
