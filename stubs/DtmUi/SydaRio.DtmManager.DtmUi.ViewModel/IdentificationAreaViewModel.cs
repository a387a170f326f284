// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): the head of the user interface: device type and name.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class IdentificationAreaViewModel : ViewModelElement
    {
        private string _deviceType;
        private string _deviceName;
        private string _vendor;

        public string DeviceType { get => _deviceType; set => SetProperty(ref _deviceType, value, "DeviceType"); }

        public string DeviceName { get => _deviceName; set => SetProperty(ref _deviceName, value, "DeviceName"); }

        public string Vendor { get => _vendor; set => SetProperty(ref _vendor, value, "Vendor"); }
    }
}
