/*
 * Shared base for parameter control mappers: it adds tooltip and unit to the layout mapping and
 * copies runtime parameter state from control data onto the view model. The derived mappers shown
 * call base.MapControlData first and then apply their own fields on top.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal abstract class ParameterControlDataMapper<TLayoutInfo, TControlInfo, TViewModel> : ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
        where TLayoutInfo : FdtParameterControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ParameterControlViewModel
    {
        public override void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // Each field is applied only if present: reference fields when non-null, value fields
            // when their Specified flag is set, as XmlSerializer does for optional elements. An
            // absent field keeps the view model's current value, so partial updates leave
            // everything else intact.
            base.MapControlData(controlDataInfo, controlViewModel);

            if (!Object.ReferenceEquals(null, controlDataInfo.Value))
            {
                // The value is handed over in string form; parsing it is left to the view model.
                controlViewModel.ApplyValueFromString(controlDataInfo.Value);
            }
            if (!Object.ReferenceEquals(null, controlDataInfo.Unit))
            {
                controlViewModel.Unit = controlDataInfo.Unit;
            }
            if (controlDataInfo.ModifiedSpecified)
            {
                controlViewModel.Modified = controlDataInfo.Modified;
            }
            if (controlDataInfo.RefreshingSpecified)
            {
                controlViewModel.Refreshing = controlDataInfo.Refreshing;
            }
            if (controlDataInfo.AvailableSpecified)
            {
                controlViewModel.Available = controlDataInfo.Available;
            }
            if (!Object.ReferenceEquals(null, controlDataInfo.SemanticError))
            {
                controlViewModel.SemanticError = controlDataInfo.SemanticError;
            }
            if (!Object.ReferenceEquals(null, controlDataInfo.Tooltip))
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }
            if (controlDataInfo.VisibleSpecified)
            {
                controlViewModel.Visible = controlDataInfo.Visible;
            }
        }

        protected override void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            base.MapLayoutAttributes(controlViewModel, fdtControlInfo);
            // Copied unconditionally, even when null; MapControlData later overwrites them only
            // with non-null values.
            controlViewModel.Tooltip = fdtControlInfo.Tooltip;
            controlViewModel.Unit = fdtControlInfo.Unit;
        }
    }
}
