namespace ACT20MParameterInput.PR3114Diagnose
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using DtmIntegration.Mapping;
    using DtmIntegration.XmlEntities;

    /// <summary>
    ///     Maps data from the layouts (.xml) to specific view model objects.
    ///     In this case maps from ViewLayoutInfo to ApplicationViewViewModel.
    ///     The ApplicationViewViewModel will then be bound to the view (UI).
    /// </summary>
    internal class PR3114DiagnoseMapper : ApplicationViewDataMapper<PR3114DiagnoseXmlEntity, PR3114DiagnoseViewModel>
    {
        /// <summary>
        /// The mapper registry goes to the base class, which uses it to map each contained control.
        /// </summary>
        public PR3114DiagnoseMapper(ViewModelMapper viewModelMapper)
            :base(viewModelMapper)
        {
        }

        /// <summary>
        /// Header fields are copied first. The view's controls are then mapped into the same view
        /// model.
        /// </summary>
        public override PR3114DiagnoseViewModel CreateViewModel(PR3114DiagnoseXmlEntity layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var viewModel = new PR3114DiagnoseViewModel
            {
                //fill in view model data from layout info
                ApplicationViewId = layoutInfo.ViewId,
                HelpContextId = layoutInfo.HelpContextId,
                Label = layoutInfo.Label,
                SomeAttribute = layoutInfo.SomeAttribute
            };

            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);

            return viewModel;
        }
    }
}
