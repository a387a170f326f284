/*
 * Converts a deserialized choice collection into a list of view-model choices, copying caption and
 * tag and keeping document order.
 */
using System.Collections.Generic;
using ACT20MParameterInput.DtmIntegration.XmlEntities;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace ACT20MParameterInput.ListBoxControl
{
    public class ChoiceMapper
    {
        public static List<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            // A null result means "no collection given", which callers can tell apart from an
            // empty list.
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
