/*
 * Maps a TempSensorTypeXmlEntity layout entry onto a new view model: the shared layout attributes
 * first, then the connection-type flag, the two sub-model tags and their choice lists.
 */
namespace ACT20MParameterInput.TempSensorType
{
    using System.Collections.Generic;
    using System.Linq;
    using ACT20MParameterInput.DtmIntegration.Mapping;
    using ACT20MParameterInput.DtmIntegration.XmlEntities;
    using SydaRio.DtmManager.DtmUi.ViewModel;

    /// <summary>
    /// Creates a TempSensorTypeViewModel from its layout. Its sub type and connection type get the
    /// layout's tags and choices; their values arrive as control data of those tags.
    /// </summary>
    public class TempSensorTypeControlViewModelMapper : ViewModelControlMapper<TempSensorTypeXmlEntity, ControlDataInfo, TempSensorTypeViewModel>
    {
        public override TempSensorTypeViewModel CreateViewModel(TempSensorTypeXmlEntity layoutInfo)
        {
            var viewModel = new TempSensorTypeViewModel();
            // Copies the layout fields common to every control before the sensor-type specific
            // ones are set.
            MapLayoutAttributes(viewModel, layoutInfo);
            viewModel.ConnTypeDisabled = layoutInfo.ConnTypeDisabled;
            viewModel.SubTypeViewModel.Tag = layoutInfo.SubTypeTag;
            viewModel.ConnTypeViewModel.Tag = layoutInfo.ConnTypeTag;
            viewModel.SubTypeViewModel.SetChoices(CreateChoices(layoutInfo.SubTypeChoices));
            // An absent choices element leaves that combo box with an empty choice list rather
            // than failing.
            viewModel.ConnTypeViewModel.SetChoices(CreateChoices(layoutInfo.ConnTypeChoices));
            return viewModel;
        }

        private static IEnumerable<ChoiceViewModel> CreateChoices(ChoiceCollectionInfo choiceCollectionInfo)
        {
            // A missing choice collection, or one without a Choices array, yields an empty
            // sequence instead of a NullReferenceException.
            if (choiceCollectionInfo == null || choiceCollectionInfo.Choices == null)
            {
                return Enumerable.Empty<ChoiceViewModel>();
            }

            // A deferred Select, evaluated when SetChoices enumerates it; each ChoiceViewModel
            // keeps the caption and tag of its layout choice, in layout order.
            return choiceCollectionInfo.Choices.Select(choice => new ChoiceViewModel { Caption = choice.Caption, Tag = choice.Tag });
        }
    }
}
