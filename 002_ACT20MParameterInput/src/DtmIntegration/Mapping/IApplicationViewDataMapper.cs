/*
 * Untyped contract for building an application view model from a view layout and its application
 * area.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    public interface IApplicationViewDataMapper
    {
        ApplicationViewBaseViewModel CreateViewModel(ViewLayoutInfo layoutInfo, ApplicationAreaInfo applicationAreaInfo);
    }
}
