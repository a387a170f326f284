/*
 * Contract for building an application view's view model from a view layout and an application
 * area description.
 */
using Act20cParameterUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.DtmIntegration.Mapping
{
    interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
    }
}
