/*
 * Builds combo box view models whose choices can come from two places: the layout description at
 * creation, and the DTM's control data at each update. Both paths go through CreateChoices, and a
 * missing choice collection leaves the current choices untouched instead of clearing them.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using Act20cParameterUI.DtmIntegration.XmlEntities;

namespace Act20cParameterUI.DtmIntegration.Mapping
{
    internal class ComboBoxControlDataMapper
        : ParameterControlDataMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>
    {
        public override ComboBoxControlViewModel CreateViewModel(FdtComboBoxControlInfo fdtComboBoxControlInfo)
        {
            ComboBoxControlViewModel viewModel = new ComboBoxControlViewModel();
            MapLayoutAttributes(viewModel, fdtComboBoxControlInfo);

            // Only the width is taken from OverwriteSize; a height in that element is ignored for
            // combo boxes.
            if (fdtComboBoxControlInfo.OverwriteSize != null)
            {
                viewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
            }
            if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
            {
                viewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }

            List<ChoiceViewModel> choicesList = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);
            if (choicesList != null)
            {
                viewModel.SetChoices(choicesList);
            }

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ComboBoxControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);

            List<ChoiceViewModel> choicesList = CreateChoices(controlDataInfo.ChoiceCollection);
            if (choicesList != null)
            {
                viewModel.SetChoices(choicesList);
            }
        }

        /// <summary>
        /// Returns null when no collection is given, so callers can tell "no change" from an empty
        /// list; an empty Choices array gives an empty list, which does replace existing choices.
        /// For example, two Choice elements give a two-item list in document order.
        /// </summary>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (choiceCollectionInfo == null) { return null; }
            var result = new List<ChoiceViewModel>();
            foreach (var choice in choiceCollectionInfo.Choices)
            {
                ChoiceViewModel choiceVM = new ChoiceViewModel() { Caption = choice.Caption, Tag = choice.Tag };
                result.Add(choiceVM);
            }
            return result;
        }
    }
}
