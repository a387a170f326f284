/*
 * Untyped contract, in the form ControlMappersLookup returns, for creating a control view model
 * from layout info and mapping control data onto it.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    public interface IViewModelControlMapper
    {
        void MapControlData(ControlDataInfo controlDataInfo, ControlViewModel controlViewModel);
        ControlViewModel CreateViewModel(FdtControlInfo fdtControlInfo);
    }
}
