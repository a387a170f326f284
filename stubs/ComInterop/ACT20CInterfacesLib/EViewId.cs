// Stands in for the COM type library enum ACT20CInterfacesLib.EViewId (views of the parameter model). Members as the user interfaces use them.
namespace ACT20CInterfacesLib
{
    public enum EViewId
    {
        EId_VIEW_10006_IDENTIFICATION = 1,
        EViewIdAnalogInputsView = 2,
        EViewIdObservePrimaryVariableView = 3,
        VIEW_ID_ACT20C_EXPERT_PARAMETER_VIEW = 4,
        VIEW_ID_ANALOG_OUTPUT = 5,
        VIEW_Observe_Value = 6,
        VIEW_ParameterInput = 7,
        VIEW_ParameterOutput = 8,
        _10000 = 10000,
        _10001 = 10001,
        _10003 = 10003,
        _10004 = 10004,
        eVIEW_ID_DIAGNOSIS = 13,
        eVIEW_ID_PROCESS_DATA = 14,
        eViewIdParameterView = 15,
    }
}
