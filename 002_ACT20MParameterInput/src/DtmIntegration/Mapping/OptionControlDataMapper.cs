/*
 * Builds an option view model from layout info, taking label lines and the choice list from the
 * layout; control data is mapped by the inherited MapControlData.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class OptionControlDataMapper
        : ParameterControlDataMapper<FdtOptionControlInfo, ControlDataInfo, OptionControlViewModel>
    {
        public override OptionControlViewModel CreateViewModel(FdtOptionControlInfo fdtOptionControlInfo)
        {
            OptionControlViewModel viewModel = new OptionControlViewModel();
            MapLayoutAttributes(viewModel, fdtOptionControlInfo);

            // Without an override the view model keeps its own LabelLines.
            if (fdtOptionControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtOptionControlInfo.OverwriteLabelLines.LabelLines;
            }

            List<ChoiceViewModel> choicesList = CreateChoices(fdtOptionControlInfo.ChoiceCollection);
            // A missing choice collection leaves the choices unset; an empty collection sets an
            // empty list.
            if (choicesList != null)
            {
                viewModel.SetChoices(choicesList);
            }

            return viewModel;
        }

        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (choiceCollectionInfo == null) { return null; }
            var result = new List<ChoiceViewModel>();
            foreach (var choice in choiceCollectionInfo.Choices)
            {
                // Each choice keeps its Caption and Tag, in the order the layout lists them.
                ChoiceViewModel choiceVM = new ChoiceViewModel() { Caption = choice.Caption, Tag = choice.Tag };
                result.Add(choiceVM);
            }
            return result;
        }
    }
}
