/*
 * Base for mappers that turn a parsed view layout into an application view model. A caller that
 * holds only the non-generic interface goes through the explicit implementation, which casts the
 * layout and forwards to the typed abstract CreateViewModel of a subclass. Subclasses build their
 * own view model and then call MapFdtControls. That method asks the shared ViewModelMapper for a
 * control mapper per layout entity, collects the results and hands the finished list to the view
 * model in a single call.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Collections.Generic;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    public abstract class ApplicationViewDataMapper<TLayoutInfo, TViewModel> : IApplicationViewDataMapper 
        where TLayoutInfo : ViewLayoutInfo where TViewModel : ApplicationViewBaseViewModel

    {
        protected ApplicationViewDataMapper(ViewModelMapper viewModelMapper)
        {
            ViewModelMapper = viewModelMapper;
        }

        protected ViewModelMapper ViewModelMapper { get; private set; }


        public abstract TViewModel CreateViewModel(TLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);

        ApplicationViewBaseViewModel IApplicationViewDataMapper.CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            // The cast throws InvalidCastException when the layout is not a TLayoutInfo, so this
            // interface method must be called only with layouts of the matching type.
            return CreateViewModel((TLayoutInfo)layoutInfo, applicationAreaInfo);
        }

        protected void MapFdtControls(ApplicationViewViewModel applicationViewViewModel, GenericViewInfo viewLayoutInfo, ApplicationAreaInfo applicationAreaInfo)
        {
            var controlViewModels = new List<ControlViewModel>();
            foreach (var fdtControl in viewLayoutInfo.FdtControls)
            {
                var fdtControlModel = MapFdtControl(fdtControl);

                // Only parameter controls receive the area's icon tooltip flag; entities for which
                // no mapper is found come back null and are dropped from the list.
                var parameterControlModel = fdtControlModel as ParameterControlViewModel;
                if (parameterControlModel != null)
                    parameterControlModel.EnableIconTooltip = applicationAreaInfo.EnableIconTooltip;

                if (fdtControlModel != null)
                    controlViewModels.Add(fdtControlModel);
            }

            // All controls are added at once, this way events can be correctly triggered
            applicationViewViewModel.SetControls(controlViewModels);
        }

        protected ControlViewModel MapFdtControl(FdtControlInfo fdtControlInfo)
        {
            ControlViewModel fdtControl = null;

            // The lookup uses the runtime type of the entity, not the declared FdtControlInfo;
            // when no mapper matches, null is returned to MapFdtControls.
            var fdtControlMapper = ViewModelMapper.ControlMappers.GetByLayoutType(fdtControlInfo.GetType());
            if (fdtControlMapper != null)
            {
                fdtControl = fdtControlMapper.CreateViewModel(fdtControlInfo);
            }

            return fdtControl;
        }
    }
}
