// Stands in for the COM type library enum ACT20CInterfacesLib.EAnalogOutputType (analog output types). Members as the user interfaces use them.
namespace ACT20CInterfacesLib
{
    public enum EAnalogOutputType
    {
        AOT_CURRENT = 1,
        AOT_VOLTAGE = 2,
    }
}
