using SydaRio.DtmManager.DtmUi.ViewModel;
using Act20cParameterUI.DtmIntegration.XmlEntities;

namespace Act20cParameterUI.DtmIntegration.Mapping
{
    /// <summary>
    /// This class maps XML entities that represent an application view to a related view model object 
    /// (containing dynamic data retrieved from the DTM). 
    /// XML entities representing application views are for example XML elements that start with GenericView or TabbedContainer.
    /// </summary>
    /// <typeparam name="TLayoutInfo">
    /// An XML entity representing an application view for example <see cref="GenericViewInfo"/>.
    /// </typeparam>
    /// <typeparam name="TViewModel">
    /// An application view model class for example <see cref="GenericApplicationViewViewModel"/>.
    /// </typeparam>
    internal abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel>
        : IApplicationViewDataMapper
        where TLayoutInfo : ViewLayoutInfo
        where TViewModel : ApplicationViewBaseViewModel
    {
        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            ViewModelMapper = viewModelMapper;
        }

        protected ViewModelMapper ViewModelMapper { get; private set; }

        /// <summary>
        /// This method returns a view model object that can be used to bind to a view.
        /// </summary>
        /// <param name="layoutInfo">
        /// Represents the structure of the view that shall be created (based on an XML description delivered by the driver).
        /// </param>
        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
        /// <summary>
        /// This is the non-generic entry point used through ApplicationViewMappersLookup. The cast
        /// throws InvalidCastException if layoutInfo is not a TLayoutInfo, so a mapper must be
        /// registered only under its own layout type.
        /// </summary>
        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            return CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        /// <summary>
        /// Builds a new control list each time and hands it to SetControls. When the view has no
        /// FdtControls, an empty list is still set.
        /// </summary>
        protected void MapFdtControls(ApplicationViewViewModel applicationViewViewModel, GenericViewInfo viewLayoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var controls = new System.Collections.Generic.List<ControlViewModel>();

            if (viewLayoutInfo.FdtControls != null)
            {
                foreach (var fdtControl in viewLayoutInfo.FdtControls)
                {
                    var mappedControl = MapFdtControl(fdtControl);
                    // A control type with no registered mapper yields null and is dropped, so the
                    // rest of the view still appears.
                    if (mappedControl != null)
                    {
                        var parameterControlViewModel = mappedControl as ParameterControlViewModel;
                        if(parameterControlViewModel != null)
                        {
                            // Only parameter controls receive the area-wide icon tooltip flag. The
                            // applicationAreaInfo argument must not be null once any such control
                            // is present.
                            parameterControlViewModel.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;
                        }
                        controls.Add(mappedControl);
                    }
                }
            }

            applicationViewViewModel.SetControls(controls);
        }

        protected ControlViewModel MapFdtControl(FdtControlInfo fdtControlInfo)
        {
            ControlViewModel viewModel = null;

            // The lookup uses the exact runtime type, not base types, so a subclass of a
            // registered info type finds no mapper.
            var mappingTuple = ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());
            if (mappingTuple != null)
            {
                viewModel = mappingTuple.CreateViewModel(fdtControlInfo);
            }

            return viewModel;
        }
    }
}
