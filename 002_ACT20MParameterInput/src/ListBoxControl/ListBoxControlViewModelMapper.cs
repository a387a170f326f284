/*
 * Maps list-box XML entries to ListBoxControlViewModel. CreateViewModel builds the model from the
 * layout entry: common attributes, unit, and choices when the entry has a choice collection.
 * MapControlData applies runtime data: it runs the base enabled and label handling, then sets
 * value and modified state, and replaces the choices only when the data carries a collection. A
 * missing collection keeps the earlier choices, and an empty one clears them.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.Mapping;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.ListBoxControl
{
    public class ListBoxControlViewModelMapper : ViewModelControlMapper<ListBoxControlXmlEntity, ControlDataInfo, ListBoxControlViewModel>
    {
        public override ListBoxControlViewModel CreateViewModel(ListBoxControlXmlEntity layoutInfo)
        {
            ListBoxControlViewModel result = new ListBoxControlViewModel();
            MapLayoutAttributes(result, layoutInfo);
            result.Unit = layoutInfo.Unit;
            var choices = CreateChoices(layoutInfo.ChoiceCollection);
            if (!ReferenceEquals(null, choices))
            {
                result.SetChoices(choices);
            }
            return result;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, ListBoxControlViewModel controlViewModel)
        {
            base.MapControlData(controlDataInfo, controlViewModel);

            // Value is assigned before the choices are replaced. That is harmless because the UI
            // re-selects the current value when it handles the "Choices" notification.
            controlViewModel.Value = controlDataInfo.Value;
            controlViewModel.Modified = controlDataInfo.Modified;

            var choices = CreateChoices(controlDataInfo.ChoiceCollection);
            if (!ReferenceEquals(null, choices))
            {
                controlViewModel.SetChoices(choices);
            }
        }
        /// <summary>
        /// Null input gives null, which the callers take as "leave the existing choices unchanged".
        /// </summary>
        private static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            if (ReferenceEquals(null, choiceCollectionInfo))
            {
                return null;
            }

            List<ChoiceViewModel> result = new List<ChoiceViewModel>();
            foreach (ChoiceInfo choiceInfo in choiceCollectionInfo.Choices)
            {
                ChoiceViewModel choiceViewModel = new ChoiceViewModel
                {
                    Caption = choiceInfo.Caption,
                    Tag = choiceInfo.Tag
                };

                result.Add(choiceViewModel);
            }
            return result;
        }
    }
}
