/*
 * Read-only view model over one StationConfigurationDetail that exposes its address, module type
 * and change descriptions unchanged for display. Values are read from the wrapped detail on each
 * access, and no change notifications are raised.
 */
namespace Telsarel.Dtm.Act20cGwt1.Gui.ViewModels
{
    using SydaRio.DtmManager.Gui.ViewModel;
    using Shared.Messages;

    internal class StationConfigurationDetailVm : ViewModelElement
    {
        private readonly StationConfigurationDetail _stationConfigurationDetail;

        public StationConfigurationDetailVm(StationConfigurationDetail stationConfigurationDetail)
        {
            _stationConfigurationDetail = stationConfigurationDetail;
        }

        public bool IsEmpty
        {
            // A slot counts as empty when the module type is null or the empty string, regardless
            // of its address or change descriptions.
            get { return string.IsNullOrEmpty(_stationConfigurationDetail.ModuleType); }
        }

        public int Address
        {
            get { return _stationConfigurationDetail.Address; }
        }

        public string ModuleType
        {
            get { return _stationConfigurationDetail.ModuleType; }
        }

        public string ChangeDescription
        {
            get { return _stationConfigurationDetail.ChangeDescription; }
        }

        public string ChangeDescriptionDetails
        {
            get { return _stationConfigurationDetail.ChangeDescriptionDetails; }
        }
    }
}
