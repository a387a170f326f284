/*
 * Builds a button view model from its layout info and later refreshes its tooltip from control
 * data.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class ButtonControlDataMapper
        : ViewModelControlMapper<FdtButtonControlInfo, ControlDataInfo, ButtonControlViewModel>
    {
        public override ButtonControlViewModel CreateViewModel(FdtButtonControlInfo fdtButtonControlInfo)
        {
            ButtonControlViewModel viewModel = new ButtonControlViewModel();
            MapLayoutAttributes(viewModel, fdtButtonControlInfo);

            viewModel.ActionId = fdtButtonControlInfo.ActionId;
            // Must follow MapLayoutAttributes, which supplies the ReadOnly value that Enabled is
            // derived from.
            viewModel.Enabled = !viewModel.ReadOnly;
            viewModel.Tooltip = fdtButtonControlInfo.Tooltip;

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ButtonControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // A null tooltip in control data keeps the current one; any non-null text, even empty,
            // replaces it.
            if (controlDataInfo.Tooltip != null)
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }
        }
    }
}
