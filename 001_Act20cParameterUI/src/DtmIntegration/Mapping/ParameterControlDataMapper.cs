namespace Act20cParameterUI.DtmIntegration.Mapping
{
    using System;
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using Act20cParameterUI.DtmIntegration.XmlEntities;

    /// <summary>This class maps the control data and the label for a FDT parameter control to the view model.</summary>
    /// <typeparam name="TLayoutInfo">Type of the layout information.</typeparam>
    /// <typeparam name="TControlInfo">Type of the control information.</typeparam>
    /// <typeparam name="TViewModel">Type of the view model.</typeparam>
    internal abstract class ParameterControlDataMapper<TLayoutInfo, TControlInfo, TViewModel> : ViewModelControlMapper<TLayoutInfo, TControlInfo, TViewModel>
        where TLayoutInfo : FdtParameterControlInfo
        where TControlInfo : ControlDataInfo
        where TViewModel : ParameterControlViewModel
    {
        /// <summary>Maps the FS control data to the viewmodel.</summary>
        /// <param name="controlDataInfo">the FS control data.</param>
        /// <param name="controlViewModel">The viewmodel, which should be set up with the FS control data.</param>
        public override void MapControlData(TControlInfo controlDataInfo, TViewModel controlViewModel)
        {
            // The base call sets Enabled and Label. Each field below changes only when the control
            // data carries it, through a non-null value or its Specified flag. A partial update
            // therefore leaves every other property as it was.
            base.MapControlData(controlDataInfo, controlViewModel);
                        
            if (controlDataInfo.Value != null)
            {
                // The value comes as text, and the view model converts it to its own value type.
                controlViewModel.ApplyValueFromString(controlDataInfo.Value);
            }

            if (controlDataInfo.Unit != null)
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

            // A null SemanticError or Tooltip leaves the current one in place; nothing here resets
            // them.
            if (controlDataInfo.SemanticError != null)
            {
                controlViewModel.SemanticError = controlDataInfo.SemanticError;
            }

            if (controlDataInfo.Tooltip != null)
            {
                controlViewModel.Tooltip = controlDataInfo.Tooltip;
            }

            if (controlDataInfo.VisibleSpecified)
            {
                controlViewModel.Visible = controlDataInfo.Visible;
            }
        }

        /// <summary>
        /// Maps the layout attributes of the given layout info to the view model.
        /// </summary>
        /// <param name="controlViewModel">The view model.</param>
        /// <param name="fdtControlInfo">The layout info.</param>
        protected override void MapLayoutAttributes(TViewModel controlViewModel, TLayoutInfo fdtControlInfo)
        {
            // Tooltip and Unit are copied even when null, unlike in MapControlData, so the layout
            // fully defines their starting state.
            base.MapLayoutAttributes(controlViewModel, fdtControlInfo);
            controlViewModel.Tooltip = fdtControlInfo.Tooltip;
            controlViewModel.Unit = fdtControlInfo.Unit;
        }
    }
}
