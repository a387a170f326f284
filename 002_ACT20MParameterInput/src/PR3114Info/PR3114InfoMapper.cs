/*
 * Builds the info view model from its parsed XML entity. It copies the view id, help context id,
 * label and SomeAttribute onto a new view model, then lets the base class map the controls into
 * that instance.
 */
namespace ACT20MParameterInput.PR3114Info
{
    using ACT20MParameterInput.DtmIntegration.Mapping;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// The generic arguments tie this mapper to the info entity and view model pair.
    /// </summary>
    internal class PR3114InfoMapper : ApplicationViewDataMapper<PR3114InfoXmlEntity, PR3114InfoViewModel>
    {
        #region Constructors and Destructors

        /// <summary>
        /// The view model mapper is only handed on to the base class.
        /// </summary>
        public PR3114InfoMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        #endregion Constructors and Destructors

        #region Public Methods and Operators

        /// <summary>
        /// Creates the view model.
        /// </summary>
        /// <param name="layoutInfo">The layout info.</param>
        /// <param name="applicationAreaInfo"></param>
        /// <returns>View model with defined values</returns>
        public override PR3114InfoViewModel CreateViewModel(PR3114InfoXmlEntity layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // SomeAttribute is specific to the info entity and is carried over as read, so it is
            // null when the XML omits it.
            var viewModel = new PR3114InfoViewModel
            {
                ApplicationViewId = layoutInfo.ViewId,
                HelpContextId = layoutInfo.HelpContextId,
                Label = layoutInfo.Label,
                SomeAttribute = layoutInfo.SomeAttribute
            };

            // Controls are mapped once the header fields are in place, onto the instance that is
            // then returned.
            MapFdtControls(viewModel, layoutInfo, applicationAreaInfo);
            return viewModel;
        }
        #endregion Public Methods and Operators
    }
}
