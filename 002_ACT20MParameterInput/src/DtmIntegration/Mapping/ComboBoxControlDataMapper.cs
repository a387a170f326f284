/*
 * Maps combo box layout info and runtime control data onto a ComboBoxControlViewModel. Choices can
 * arrive twice: CreateViewModel takes them from the layout's ChoiceCollection. MapControlData
 * replaces them when the control data carries its own collection, so the control data list wins
 * over the layout list. Both paths go through CreateChoices, which signals an absent collection
 * with null.
 */
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;
using System.Collections.Generic;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class ComboBoxControlDataMapper : ParameterControlDataMapper<FdtComboBoxControlInfo, ControlDataInfo, ComboBoxControlViewModel>
    {
        public override ComboBoxControlViewModel CreateViewModel(FdtComboBoxControlInfo fdtComboBoxControlInfo)
        {
            ComboBoxControlViewModel comboBoxControlViewModel = new ComboBoxControlViewModel();
            MapLayoutAttributes(comboBoxControlViewModel, fdtComboBoxControlInfo);

            // Only the width is taken from OverwriteSize; its height is ignored here, unlike in
            // the caption mapper.
            if (fdtComboBoxControlInfo.OverwriteSize != null)
            {
                comboBoxControlViewModel.ControlWidth = fdtComboBoxControlInfo.OverwriteSize.ControlWidth;
            }
            if (fdtComboBoxControlInfo.OverwriteLabelLines != null)
            {
                comboBoxControlViewModel.LabelLines = fdtComboBoxControlInfo.OverwriteLabelLines.LabelLines;
            }

            List<ChoiceViewModel> choiceViewModels = CreateChoices(fdtComboBoxControlInfo.ChoiceCollection);
            if (!System.Object.ReferenceEquals(null, choiceViewModels))
            {
                comboBoxControlViewModel.SetChoices(choiceViewModels);
            }

            return comboBoxControlViewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ComboBoxControlViewModel viewModel)
        {
            base.MapControlData(controlDataInfo, viewModel);
            // A null collection leaves the current choices untouched, while an empty one still
            // reaches SetChoices as an empty list.
            List<ChoiceViewModel> choiceViewModels = CreateChoices(controlDataInfo.ChoiceCollection);
            if (!System.Object.ReferenceEquals(null, choiceViewModels))
            {

                viewModel.SetChoices(choiceViewModels);
            }

        }

        /// <summary>
        /// Copies the Caption and Tag of each choice in order. Returns null, not an empty list,
        /// when the collection itself is null, and throws NullReferenceException if the collection
        /// exists but its Choices is null.
        /// </summary>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (System.Object.ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            List<ChoiceViewModel> choiceViewModels = new List<ChoiceViewModel>();
            foreach (ChoiceInfo choiceInfo in choiceCollectionInfo.Choices)
            {
                ChoiceViewModel choiceViewModel = new ChoiceViewModel
                {
                    Caption = choiceInfo.Caption,
                    Tag = choiceInfo.Tag
                };

                choiceViewModels.Add(choiceViewModel);
            }

            return choiceViewModels;
        }
    }
}
