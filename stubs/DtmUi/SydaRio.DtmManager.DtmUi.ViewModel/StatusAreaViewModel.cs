// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.ViewModel): the status line under the user interface.
namespace SydaRio.DtmManager.DtmUi.ViewModel
{
    public class StatusAreaViewModel : ViewModelElement
    {
        private DataSource _dataSource;
        private string _dataSourceText;
        private bool _deviceDiagnosisStateVisible;
        private DeviceDiagnosisState _deviceDiagnosisState;
        private string _deviceDiagnosisStateText;
        private bool _directMode;
        private string _directModeText;
        private ParameterState _parameterState;
        private string _parameterStateText;
        private bool _userInfoVisible;
        private string _userInfo;
        private bool _communicationInProgress;
        private string _communicationInProgressText;
        private ConnectionState _connectionState;
        private string _connectionStateText;
        private InstanceDataSetState _instanceDataSetState;
        private string _instanceDataSetStateText;

        public DataSource DataSource { get => _dataSource; set => SetProperty(ref _dataSource, value, "DataSource"); }
        public string DataSourceText { get => _dataSourceText; set => SetProperty(ref _dataSourceText, value, "DataSourceText"); }
        public bool DeviceDiagnosisStateVisible { get => _deviceDiagnosisStateVisible; set => SetProperty(ref _deviceDiagnosisStateVisible, value, "DeviceDiagnosisStateVisible"); }
        public DeviceDiagnosisState DeviceDiagnosisState { get => _deviceDiagnosisState; set => SetProperty(ref _deviceDiagnosisState, value, "DeviceDiagnosisState"); }
        public string DeviceDiagnosisStateText { get => _deviceDiagnosisStateText; set => SetProperty(ref _deviceDiagnosisStateText, value, "DeviceDiagnosisStateText"); }
        public bool DirectMode { get => _directMode; set => SetProperty(ref _directMode, value, "DirectMode"); }
        public string DirectModeText { get => _directModeText; set => SetProperty(ref _directModeText, value, "DirectModeText"); }
        public ParameterState ParameterState { get => _parameterState; set => SetProperty(ref _parameterState, value, "ParameterState"); }
        public string ParameterStateText { get => _parameterStateText; set => SetProperty(ref _parameterStateText, value, "ParameterStateText"); }
        public bool UserInfoVisible { get => _userInfoVisible; set => SetProperty(ref _userInfoVisible, value, "UserInfoVisible"); }
        public string UserInfo { get => _userInfo; set => SetProperty(ref _userInfo, value, "UserInfo"); }
        public bool CommunicationInProgress { get => _communicationInProgress; set => SetProperty(ref _communicationInProgress, value, "CommunicationInProgress"); }
        public string CommunicationInProgressText { get => _communicationInProgressText; set => SetProperty(ref _communicationInProgressText, value, "CommunicationInProgressText"); }
        public ConnectionState ConnectionState { get => _connectionState; set => SetProperty(ref _connectionState, value, "ConnectionState"); }
        public string ConnectionStateText { get => _connectionStateText; set => SetProperty(ref _connectionStateText, value, "ConnectionStateText"); }
        public InstanceDataSetState InstanceDataSetState { get => _instanceDataSetState; set => SetProperty(ref _instanceDataSetState, value, "InstanceDataSetState"); }
        public string InstanceDataSetStateText { get => _instanceDataSetStateText; set => SetProperty(ref _instanceDataSetStateText, value, "InstanceDataSetStateText"); }
    }
}
