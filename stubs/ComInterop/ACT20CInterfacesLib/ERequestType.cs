// Stands in for the COM type library enum ACT20CInterfacesLib.ERequestType (model update requests).
// The DTM answers a request with IUpdateUI.UpdateUI((int)request, "SUCCESS" or "Fail"); the pages wait for
// these numbers (5000 configuration data, 5001 internal model, 5002 communication settings, 0x1386 read).
namespace ACT20CInterfacesLib
{
    public enum ERequestType
    {
        RT_READ = 0x1386,
        eRtConfigurationDataUpdate = 5000,
        REQUEST_UPDATE_INTERNAL_MODEL = 5001,
        UPDATE_ACTION_COMMUNICATION_SETTINGS = 5002,
        eReadAndCopyOnline = 6001,
        eREAD_RT_TAB = 6002,
        eREAD_PT_TAB = 6003,
        REQUEST_INPUT = 6004,
        REQUEST_OUTPUT = 6005,
        REQUEST_OBSERVE = 6006,
        ERequestTypeReadFromHart = 6007,
        ERequestTypeObserveAnalogInputData = 6008,
        ResetAll = 6009,
        ResetCommunication = 6010,
        ResetFunctional = 6011,
        ERequestTypeDiagnosisConfiguration = 6012,
    }
}
