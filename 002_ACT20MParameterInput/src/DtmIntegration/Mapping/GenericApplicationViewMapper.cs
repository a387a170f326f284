/*
 * Builds a generic application view model from its view layout, setting the view's own properties
 * before its controls are mapped.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class GenericApplicationViewMapper : ApplicationViewDataMapper<GenericViewInfo, GenericApplicationViewViewModel>
    {
        public GenericApplicationViewMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        public override GenericApplicationViewViewModel CreateViewModel(GenericViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            GenericApplicationViewViewModel viewModel = new GenericApplicationViewViewModel()
            {
                ApplicationViewId = layoutInfo.ViewId,
                AutoSizeLabels = layoutInfo.AutoSizeLabelWidths,
                HelpContextId = layoutInfo.HelpContextId,
                Label = layoutInfo.Label,
                LayoutManager = (LayoutManager)System.Enum.Parse(typeof(LayoutManager), layoutInfo.LayoutManager),
                VerticalDivider = layoutInfo.VerticalDivider
            };

            // Controls are mapped only after the view's own properties are set.
            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);
            return viewModel;
        }
    }
}
