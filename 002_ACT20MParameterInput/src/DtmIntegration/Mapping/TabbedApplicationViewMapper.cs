namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    using System.Collections.Generic;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;
    
    /// <summary>This class maps the view layout of a tabbed view to the view model type <see cref="GenericTabbedApplicationViewViewModel"/>.</summary>
    internal class TabbedApplicationViewMapper : ApplicationViewDataMapper<TabbedViewInfo, GenericTabbedApplicationViewViewModel>
    {
        /// <summary>Initializes a new instance of the <see cref="TabbedApplicationViewMapper"/> class.</summary>
        /// <param name="viewModelMapper">The view model mapper.</param>
        public TabbedApplicationViewMapper(ViewModelMapper viewModelMapper)
            : base(viewModelMapper)
        {
        }

        /// <summary>Creates the view model of type <see cref="GenericTabbedApplicationViewViewModel"/>.</summary>
        /// <param name="layoutInfo">The layout info for the view.</param>
        /// <param name="applicationAreaInfo">The application area info, which provides information about all application areas</param>
        /// <returns>the view model which just contains generic view models.</returns>
        public override GenericTabbedApplicationViewViewModel CreateViewModel(TabbedViewInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // The tab container takes the view id of its layout, so navigation entries can point
            // at the whole tab set.
            var viewModel = new GenericTabbedApplicationViewViewModel { ApplicationViewId = layoutInfo.ViewId };

            var applicationViews = new List<ApplicationViewBaseViewModel>();
            // Each tab is mapped through the same lookup as top-level views, so a tab may itself
            // be a tabbed view. Tabs whose layout type has no registered mapper are dropped
            // without notice, and tab order follows the layout order.
            foreach (ViewLayoutInfo viewInfo in layoutInfo.TabbedViews)
            {
                IApplicationViewDataMapper mapper = ViewModelMapper.ApplicationViewMappers.GetByLayoutType(viewInfo.GetType());

                if (mapper != null)
                {
                    // The full application area info is passed on, not just this tab, so nested
                    // mappers can resolve what they need from the whole area.
                    ApplicationViewBaseViewModel subViewModel = mapper.CreateViewModel(viewInfo, applicationAreaInfo);
                    applicationViews.Add(subViewModel);
                }
            }

            viewModel.SetApplicationViews(applicationViews);

            return viewModel;
        }
    }
}
