// Stands in for the COM type library enum ACT20CInterfacesLib.ERequestType (model update requests). Members as the user interfaces use them.
namespace ACT20CInterfacesLib
{
    public enum ERequestType
    {
        ERequestTypeObserveAnalogInputData = 1,
        ERequestTypeReadFromHart = 2,
        REQUEST_INPUT = 3,
        REQUEST_OBSERVE = 4,
        REQUEST_OUTPUT = 5,
        REQUEST_UPDATE_INTERNAL_MODEL = 6,
        RT_READ = 7,
        ResetAll = 8,
        ResetCommunication = 9,
        ResetFunctional = 10,
        UPDATE_ACTION_COMMUNICATION_SETTINGS = 11,
        eREAD_PT_TAB = 12,
        eREAD_RT_TAB = 13,
        eReadAndCopyOnline = 14,
        eRtConfigurationDataUpdate = 15,
    }
}
