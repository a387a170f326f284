// Stands in for the COM type library enum ACT20CInterfacesLib.EAnalogOutputFailsafeModeType (analog output fail-safe modes). Members as the user interfaces use them.
namespace ACT20CInterfacesLib
{
    public enum EAnalogOutputFailsafeModeType
    {
        AOFMT_CUSTOM_VALUE = 1,
        AOFMT_HOLD_LAST_VALID = 2,
    }
}
