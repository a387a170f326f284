/*
 * Maps image controls. CreateViewModel copies the layout's action, size, image path and resource
 * id, and MapControlData later overrides only the values the control data carries.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class ImageControlDataMapper
        : ViewModelControlMapper<FdtImageControlInfo, ControlDataInfo, ImageControlViewModel>
    {
        public override void MapControlData(ControlDataInfo controlDataInfo, ImageControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            // Height and Width change only when their Specified flags are set, so an omitted size
            // does not reset to 0. ImagePath and ResourceId change only when not null.
            if (controlDataInfo.HeightSpecified)
            {
                viewModel.Height = controlDataInfo.Height;
            }

            if (controlDataInfo.ImagePath != null)
            {
                viewModel.ImagePath = controlDataInfo.ImagePath;
            }

            if (controlDataInfo.ResourceId != null)
            {
                viewModel.ResourceId = controlDataInfo.ResourceId;
            }

            if (controlDataInfo.WidthSpecified)
            {
                viewModel.Width = controlDataInfo.Width;
            }
        }

        public override ImageControlViewModel CreateViewModel(FdtImageControlInfo fdtImageControlInfo)
        {
            ImageControlViewModel viewModel = new ImageControlViewModel();
            MapLayoutAttributes(viewModel, fdtImageControlInfo);

            // Layout values are copied unconditionally, nulls and zeros included.
            viewModel.ActionId = fdtImageControlInfo.ActionId;
            viewModel.Height = fdtImageControlInfo.Height;
            viewModel.ImagePath = fdtImageControlInfo.ImagePath;
            viewModel.ResourceId = fdtImageControlInfo.ResourceId;
            viewModel.Width = fdtImageControlInfo.Width;

            return viewModel;
        }
    }
}
