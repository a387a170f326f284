/*
 * Creates an IP address view model from layout attributes alone; control data is mapped by the
 * inherited MapControlData.
 */
using SydaRio.DtmManager.DtmUi.ViewModel;
using ACT20MParameterInput.DtmIntegration.XmlEntities;

namespace ACT20MParameterInput.DtmIntegration.Mapping
{
    internal class IpAddressControlDataMapper : ParameterControlDataMapper<FdtIpAddressControlInfo, ControlDataInfo, IpAddressControlViewModel>
    {
        public override IpAddressControlViewModel CreateViewModel(FdtIpAddressControlInfo layoutInfo)
        {
            var viewModel = new IpAddressControlViewModel();
            MapLayoutAttributes(viewModel, layoutInfo);

            return viewModel;
        }
    }
}
