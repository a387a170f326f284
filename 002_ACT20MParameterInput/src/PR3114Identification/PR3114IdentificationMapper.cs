/*
 * Builds the identification view model from its parsed XML entity. It copies the view id, help
 * context id and label onto a new view model, then passes the view model, entity and area info to
 * the base class to map the controls.
 */
namespace ACT20MParameterInput.PR3114Identification
{
    using ACT20MParameterInput.DtmIntegration.Mapping;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// The generic arguments tie this mapper to the identification entity and view model pair.
    /// </summary>
    internal class PR3114IdentificationMapper : ApplicationViewDataMapper<PR3114IdentificationXmlEntity, PR3114IdentificationViewModel>
    {
        /// <summary>
        /// The view model mapper is only handed on to the base class.
        /// </summary>
        public PR3114IdentificationMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="layoutInfo">The layout info.</param>
        /// <param name="applicationAreaInfo"></param>
        /// <returns>View model with defined values</returns>
        public override PR3114IdentificationViewModel CreateViewModel(PR3114IdentificationXmlEntity layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            PR3114IdentificationViewModel viewModel = new PR3114IdentificationViewModel
                                       {
                                           ApplicationViewId = layoutInfo.ViewId,
                                           HelpContextId = layoutInfo.HelpContextId,
                                           Label = layoutInfo.Label
                                       };

            // Controls are mapped after the header fields are set, onto the same instance that is
            // returned.
            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);
            return viewModel;
        }
    }
}
