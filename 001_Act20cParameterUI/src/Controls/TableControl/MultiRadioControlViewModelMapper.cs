/*
 * Builds a MultiRadioControlViewModel from its layout XML: it maps the common layout attributes
 * first, then applies the optional initial value.
 */
namespace Act20cParameterUI.Controls.TableControl
{
    using Act20cParameterUI.DtmIntegration.Mapping;
    using Act20cParameterUI.DtmIntegration.XmlEntities;

    internal class MultiRadioControlViewModelMapper : ParameterControlDataMapper<MultiRadioControlXmlEntity, ControlDataInfo, MultiRadioControlViewModel>
    {
        public override MultiRadioControlViewModel CreateViewModel(MultiRadioControlXmlEntity layoutInfo)
        {
            MultiRadioControlViewModel viewModel = new MultiRadioControlViewModel();

            this.MapLayoutAttributes(viewModel, layoutInfo);

            // When the value attribute is missing, Value keeps its default; an invalid name marks
            // the model invalid.
            if (layoutInfo.Value != null)
            {
                viewModel.ApplyValueFromString(layoutInfo.Value);
            }

            return viewModel;
        }
    }
}
