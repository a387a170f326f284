/*
 * Turns a deserialized supply-info layout element into its view model by copying the element's
 * view id, help context id and label, then passing both to the inherited MapFdtControls.
 */
namespace ACT20MParameterInput.PR3114SupplyInfo
{
    using ACT20MParameterInput.DtmIntegration.Mapping;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    internal class PR3114SupplyInfoMapper : ApplicationViewDataMapper<PR3114SupplyInfoXmlEntity, PR3114SupplyInfoViewModel>
    {
        public PR3114SupplyInfoMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        public override PR3114SupplyInfoViewModel CreateViewModel(PR3114SupplyInfoXmlEntity layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var viewModel = new PR3114SupplyInfoViewModel
            {
                ApplicationViewId = layoutInfo.ViewId,
                HelpContextId = layoutInfo.HelpContextId,
                Label = layoutInfo.Label
            };


            // The view model already holds the element's identifiers and label when the inherited
            // mapping receives it.
            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);

            return viewModel;
        }
    }
}
