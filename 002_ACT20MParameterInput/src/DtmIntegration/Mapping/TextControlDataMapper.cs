namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    /// <summary>This class maps the control data and the label for a FDT parameter control of type "text (string)" to the ViewModel.</summary>
    internal class TextControlDataMapper : ParameterControlDataMapper<FdtTextControlInfo, ControlDataInfo, TextControlViewModel>
    {
        /// <summary>Maps the FS control data to the viewmodel.</summary>
        /// <param name="controlDataInfo">the FS control data.</param>
        /// <param name="viewModel">The viewmodel, which should be set up with the FS control data.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, TextControlViewModel viewModel)
        {
            // The base call applies value, unit, state flags and label. StringLength is
            // overwritten only when specified, so otherwise the layout value stays.
            base.MapControlData(controlDataInfo, viewModel);
            
            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;                
            }

            // A null validator, whether absent or of unknown type, keeps the one created from the
            // layout.
            IValidator validator = CreateValidator(controlDataInfo.Validator);
            if (validator != null)
            {
                viewModel.Validator = validator;
            }
        }

        /// <summary>Creates the view model. The View model must be of the correct type implied by the generic type of the mapper.</summary>
        /// <param name="layoutInfo">The layout info.</param>
        /// <returns>The created view model.</returns>
        public override TextControlViewModel CreateViewModel(FdtTextControlInfo layoutInfo)
        {
            // Only layout data is applied here; runtime state follows in MapControlData.
            TextControlViewModel viewModel = new TextControlViewModel();

            MapLayoutAttributes(viewModel, layoutInfo);
            viewModel.AutoSize = layoutInfo.AutoSize;
            viewModel.StringLength = layoutInfo.StringLength;

            // Size and label line overrides are optional. When absent, the view model defaults
            // stay.
            if (layoutInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (layoutInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }

            // Set even when null, so a text control may have no validator at all.
            viewModel.Validator = CreateValidator(layoutInfo.Validator);
            return viewModel;
        }
    }
}
