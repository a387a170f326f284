/*
 * Builds a caption view model from caption layout info; runtime control data goes through the
 * inherited mapping, since MapControlData is not overridden here.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class CaptionControlDataMapper : ViewModelControlMapper<FdtCaptionControlInfo, ControlDataInfo, CaptionControlViewModel>
    {
        public override CaptionControlViewModel CreateViewModel(FdtCaptionControlInfo fdtCaptionControlInfo)
        {
            CaptionControlViewModel captionControlViewModel = new CaptionControlViewModel();
            MapLayoutAttributes(captionControlViewModel, fdtCaptionControlInfo);

            // Without an OverwriteSize, height and width stay as MapLayoutAttributes and the new
            // view model left them; with one, both are replaced together.
            if(fdtCaptionControlInfo.OverwriteSize != null)
            {
                captionControlViewModel.ControlHeight = fdtCaptionControlInfo.OverwriteSize.ControlHeight;
                captionControlViewModel.ControlWidth = fdtCaptionControlInfo.OverwriteSize.ControlWidth;
            }

            return captionControlViewModel;
        }
    }
}
