/*
 * Builds a RangeControlViewModel from a range control layout entity, then routes incoming control
 * data into one of its two limits.
 */
using ACT20MParameterInput.DtmIntegration.Mapping;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.LimitsInputControl
{
    public class RangeControlViewModelMapper : ViewModelControlMapper<RangeControlXmlEntity, ControlDataInfo, 
        RangeControlViewModel>
    {
        public override RangeControlViewModel CreateViewModel(RangeControlXmlEntity layoutInfo)
        {
            var viewModel = new RangeControlViewModel();

            MapLayoutAttributes(viewModel, layoutInfo);

            //map specific attributes
            viewModel.Unit = layoutInfo.Unit;
            // Goes through the limit setters, so layout values are scaled and range-checked like
            // user input.
            viewModel.HighLimit = layoutInfo.HighLimit;
            viewModel.LowLimit = layoutInfo.LowLimit;

            return viewModel;
        }

        public override void MapControlData(ControlDataInfo controlDataInfo, RangeControlViewModel controlViewModel)
        {

              // The data tag's suffix picks the limit, matching the .Low and .High tags that
              // updateTags gives the sub models; tags with neither suffix are ignored.
              if (controlDataInfo.Tag.EndsWith("Low"))
              {
                  controlViewModel.LowLimit = controlDataInfo.Value;
                  // The modified flag goes only to the sub model that received the value.
                  controlViewModel.LowLimitViewModel.Modified = controlDataInfo.Modified;
              }
              else if (controlDataInfo.Tag.EndsWith("High"))
              {
                  controlViewModel.HighLimit = controlDataInfo.Value;
                  controlViewModel.HighLimitViewModel.Modified = controlDataInfo.Modified;
              }


        }
    }
}
