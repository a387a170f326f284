namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    /// <summary>This class maps the control data and the label for a FDT parameter control of type "packed ascii" to the ViewModel.</summary>
    internal class PackedAsciiControlDataMapper : ParameterControlDataMapper<FdtPackedAsciiControlInfo, ControlDataInfo, PackedAsciiControlViewModel>
    {
        /// <summary>Maps the FS control data to the viewmodel.</summary>
        /// <param name="controlDataInfo">the FS control data.</param>
        /// <param name="viewModel">The viewmodel, which should be set up with the FS control data.</param>
        public override void MapControlData(ControlDataInfo controlDataInfo, PackedAsciiControlViewModel viewModel)
        {
            // The base call applies Enabled and Label first. StringLength changes only when the
            // control data marks it as specified, so a partial update keeps the length taken from
            // the layout.
            base.MapControlData(controlDataInfo, viewModel);

            if (controlDataInfo.StringLengthSpecified)
            {
                viewModel.StringLength = controlDataInfo.StringLength;                
            }

            // A validator is replaced only when the control data brings one. A null result keeps
            // the validator set up from the layout.
            IValidator validator = CreateValidator(controlDataInfo.Validator);
            if (validator != null)
            {
                viewModel.Validator = validator;
            }
        }

        /// <summary>Creates the view model. The View model must be of the correct type implied by the generic type of the mapper.</summary>
        /// <param name="layoutInfo">The layout info.</param>
        /// <returns>The created view model.</returns>
        public override PackedAsciiControlViewModel CreateViewModel(FdtPackedAsciiControlInfo layoutInfo)
        {
            // Builds the control from layout only; runtime values arrive later through
            // MapControlData.
            PackedAsciiControlViewModel viewModel = new PackedAsciiControlViewModel();

            MapLayoutAttributes(viewModel, layoutInfo);
            viewModel.AutoSize = layoutInfo.AutoSize;
            viewModel.StringLength = layoutInfo.StringLength;
            
            // OverwriteSize and OverwriteLabelLines are optional. When absent, the view model
            // keeps its own default size and label lines.
            if (layoutInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = layoutInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = layoutInfo.OverwriteSize.ControlWidth;
            }

            if (layoutInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = layoutInfo.OverwriteLabelLines.LabelLines;
            }
            
            // Assigned even when null, so a layout without a validator or with an unknown
            // validator type leaves the control without one.
            viewModel.Validator = CreateValidator(layoutInfo.Validator);
            return viewModel; 
        }
    }
}
