/*
 * Wires the configuration dialog into the DTM user interface framework: the constructor creates
 * one ConfigurationUiViewModel, CreateControl builds the view once, and the framework's lifecycle
 * hooks (initialize, apply, close, help, close operation) are forwarded to that view model. The
 * view is bound to the view model only in OnControlLoaded, so CreateControl must have run before
 * that hook fires.
 */
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.Ui;
using SydaRio.DtmManager.Gui;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Fdt.Deployment;

namespace Telsarel.CBX200.Dtm.Gui.Configuration
{
  [DtmUserInterfaceFunction(8)]
  [DtmUserInterfaceFunctionControl(UiControlType.Externalfunction)]
  public class ConfigurationUiFunction : UiFunctionBase
  {
    private readonly ConfigurationUiViewModel _viewModel;
    /// <summary>
    /// Created lazily in CreateControl and reused afterwards, so repeated calls return the same
    /// control instance.
    /// </summary>
    private ConfigurationViewControl _uiControl;

    public ConfigurationUiFunction()
    {
      _viewModel = new ConfigurationUiViewModel();
    }

    protected override object CreateControl()
    {
      if (_uiControl == null)
      {
        _uiControl = new ConfigurationViewControl();
      }

      return _uiControl;
    }

    protected override UiOperationMode GetOperationMode()
    {
      // Only an Offline view model mode maps to UiOperationMode.Offline; every other mode is
      // reported as Online.
      if (_viewModel.OperationMode == OperationMode.Offline)
      {
        return UiOperationMode.Offline;
      }

      return UiOperationMode.Online;
    }

    protected override void OnControlLoaded()
    {
      // The binding runs in an asynchronous operation on the UI thread and dereferences
      // _uiControl, which is null until CreateControl has been called.
      DtmOperation operation = new DtmOperation("ControlLoaded", (context) =>
      {
        _uiControl.DataContext = _viewModel;
      });

      UserInterfaceFunctionComponent.DtmOperation.Start(operation, DtmOperationExecutionType.Asynchronous, DtmOperationThreadType.UI);
    }

    protected override void Initialize(ManualDtmOperation operation, ProgressCallback progress)
    {
          _viewModel.Initialize(UserInterfaceFunctionComponent);
          // Completion is signalled right after the view model's initialization returns, so the
          // framework treats this operation as finished at that point.
          operation.SetCompleted();
    }

    protected override void HandleApply()
    {
      _viewModel.HandleApply();
    }

    protected override void HandleClose()
    {
      _viewModel.HandleClose();
    }

    protected override void HandleHelp()
    {
      _viewModel.HandleHelp();
    }

    protected override void Close(ManualDtmOperation operation, ProgressCallback progress)
    {
      _viewModel.PerformCloseOperation(operation, progress);
    }
  }
}
