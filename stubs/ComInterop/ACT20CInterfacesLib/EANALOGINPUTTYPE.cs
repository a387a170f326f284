// Stands in for the COM type library enum ACT20CInterfacesLib.EANALOGINPUTTYPE (analog input types; the device codes '0' and ' ', which the input page compares with).
namespace ACT20CInterfacesLib
{
    public enum EANALOGINPUTTYPE
    {
        EANALOGINPUTTYPE_CURRENT = 48,
        EANALOGINPUTTYPE_VOLTAGE = 32,
    }
}
