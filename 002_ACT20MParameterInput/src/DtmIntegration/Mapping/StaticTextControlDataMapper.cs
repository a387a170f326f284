namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    using SydaRio.DtmManager.DtmUi.ViewModel;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;

    /// <summary>This class maps the control data and the label for a FS static text control to the SydaRio viewmodel.</summary>
    internal class StaticTextControlDataMapper : ViewModelControlMapper<FdtStaticTextControlInfo, ControlDataInfo, StaticTextControlViewModel>
    {
        /// <summary>Creates the view model. The View model must be of the correct type implied by the generic type of the mapper.</summary>
        /// <param name="fdtStaticTextControlInfo">The layout info.</param>
        /// <returns>The created view model.</returns>
        public override StaticTextControlViewModel CreateViewModel(FdtStaticTextControlInfo fdtStaticTextControlInfo)
        {
            // Static text is not a parameter control, so no value, unit or validator is mapped.
            // Only position, label, tag and optional size overrides apply.
            var viewModel = new StaticTextControlViewModel();

            this.MapLayoutAttributes(viewModel, fdtStaticTextControlInfo);
            
            // Without OverwriteSize or OverwriteLabelLines, the view model keeps its default size
            // and label line count.
            if (fdtStaticTextControlInfo.OverwriteSize != null)
            {
                viewModel.ControlHeight = fdtStaticTextControlInfo.OverwriteSize.ControlHeight;
                viewModel.ControlWidth = fdtStaticTextControlInfo.OverwriteSize.ControlWidth;
            }

            if (fdtStaticTextControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtStaticTextControlInfo.OverwriteLabelLines.LabelLines;
            }

            return viewModel;
        }
    }
}
