/*
 * Builds the configuration dialog's view model in configuration mode with a single configuration
 * page, selected from the start, plus an identification area filled from the initialization
 * response.
 */
using SydaRio.DtmManager;
using SydaRio.DtmManager.DtmUiMessages;
using SydaRio.DtmManager.Gui;
using SydaRio.DtmManager.Gui.ViewModel;
using Telsarel.CBX200.Dtm.Gui.Controls;
using Telsarel.CBX200.Dtm.Shared.Messages;

namespace Telsarel.CBX200.Dtm.Gui.Configuration
{
  public class ConfigurationUiViewModel : DtmUiViewModel
  {
    private readonly IdentificationAreaVm _identificationAreaVm = new IdentificationAreaVm();

    public ConfigurationUiViewModel()
      : base(OperationMode.ConfigMode)
    {}

    public IIdentificationAreaVm IdentificationAreaVm
    {
      get
      {
        return _identificationAreaVm;
      }

    }

    public override void HandleApply()
    {
      // Only the currently selected page applies its changes, and here the only page is the
      // configuration page.
      PageSelector.SelectedNode.PageViewModel.ApplyAllChanges(true);
    }

    protected override void CreatePageViewModels()
    {
      PageSelector.Nodes.Add(new PageSelectorItemViewModel(C("ConfigurationUi"), typeof(ConfigurationPage), new ConfigurationPageViewModel()) { IsSelected = true });    
    }

    protected override void HandleInitializeDtmUiResponse(InitializeDtmUiResponse initializeDtmUiResponse)
    {
      // This is a direct cast, so any response that is not an ExtendedInitializeDtmUiResponse
      // throws InvalidCastException.
      var extendedInitializeDtmUiResponse = (ExtendedInitializeDtmUiResponse)initializeDtmUiResponse;
      _identificationAreaVm.UpdateData(extendedInitializeDtmUiResponse.IdentificationData);
    }
  }
}
