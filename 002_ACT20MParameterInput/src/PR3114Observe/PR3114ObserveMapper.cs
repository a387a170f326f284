/*
 * Builds a PR3114ObserveViewModel from its XML layout entity. The view id, help context id and
 * label are copied across first, then the base mapper's MapFdtControls fills in controls from the
 * layout and the application area info. The ViewModelMapper given to the constructor is passed
 * straight to the base class.
 */
namespace ACT20MParameterInput.PR3114Observe
{
    #region Using Directives

    using ACT20MParameterInput.DtmIntegration.Mapping;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    #endregion

    internal class PR3114ObserveMapper
        : ApplicationViewDataMapper<PR3114ObserveXmlEntity, PR3114ObserveViewModel>
    {
        #region Constructors and Destructors

        public PR3114ObserveMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// layoutInfo's properties are read directly, so it must not be null.
        /// </summary>
        public override PR3114ObserveViewModel CreateViewModel(
            PR3114ObserveXmlEntity layoutInfo,
            ApplicationAreaInfo applicationAreaInfo)
        {
            PR3114ObserveViewModel viewModel = new PR3114ObserveViewModel
                                                   {
                                                       ApplicationViewId
                                                           =
                                                           layoutInfo.ViewId,
                                                       HelpContextId
                                                           =
                                                           layoutInfo.HelpContextId,
                                                       Label = layoutInfo.Label
                                                   };

            // Control mapping works on the same instance that is returned, after its identifying
            // properties are set.
            this.MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);

            return viewModel;
        }

        #endregion
    }
}
