/*
 * Builds the compare UI control with its view model and binds the two once the control has loaded.
 * CreateControl must run before OnControlLoaded, because the queued operation dereferences _view.
 * That operation runs asynchronously on a multithreaded-apartment thread and marshals the
 * DataContext assignment back to the view's dispatcher.
 */
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using SydaRio.DtmManager.Gui;

namespace Telsarel.Dtm.Common.Gui.UiFunctions.CompareUi
{
    public abstract class CompareUiFunctionBase : UiFunctionBase
    {
        private CompareUiView _view;
        private CompareUiViewModel _viewModel;

        protected override object CreateControl()
        {
            _viewModel = new CompareUiViewModel();
            _viewModel.Initialize(UserInterfaceFunctionComponent);

            // The view is built once and reused, but a fresh view model replaces the old one on
            // each call; the binding reads the field when it runs, so it picks up the latest one.
            return _view ?? (_view = new CompareUiView());
        }

        protected override Cynorix.Dtm.Ui.UiOperationMode GetOperationMode()
        {
            return Cynorix.Dtm.Ui.UiOperationMode.InteractiveAndResponsiveUi;
        }

        protected override void OnControlLoaded()
        {
            var dtmContextChangedOperation = new DtmOperation("CompareUi_OnControlLoaded",
                context => { _view.Dispatcher.Invoke(() => { _view.DataContext = _viewModel; }); });

            UserInterfaceFunctionComponent.DtmOperation.Start(dtmContextChangedOperation,
                DtmOperationExecutionType.Asynchronous,
                DtmOperationThreadType.MultiThreadedApartment);


            base.OnControlLoaded();
        }
    }
}
