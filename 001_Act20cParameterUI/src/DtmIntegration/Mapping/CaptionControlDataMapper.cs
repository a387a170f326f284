/*
 * Creates caption control view models from layout entities; it has no MapControlData override, so
 * data updates use the inherited behavior.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using Act20cParameterUI.DtmIntegration.XmlEntities;

namespace Act20cParameterUI.DtmIntegration.Mapping
{
    internal class CaptionControlDataMapper
        : ViewModelControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>
    {
        public override CaptionControlViewModel CreateViewModel(FdtCaptionControlInfo fdtCaptionControlInfo)
        {
            CaptionControlViewModel viewModel = new CaptionControlViewModel();
            MapLayoutAttributes(viewModel, fdtCaptionControlInfo);

            // Height and width are overridden together, and only when an OverwriteSize element is
            // present; otherwise the view model keeps its own defaults.
            if (fdtCaptionControlInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = fdtCaptionControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtCaptionControlInfo.OverwriteSize.ControlWidth;
            }

            return viewModel;
        }
    }
}
