/*
 * Contract for creating a control view model from a control description and filling an existing
 * one from control data.
 */
using Act20cParameterUI.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.DtmIntegration.Mapping
{
    interface IViewModelControlMapper
    {
        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);
        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);
    }
}
