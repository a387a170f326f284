// Stands in for the COM type library enum ACT20CInterfacesLib.EANALOGINPUTTYPE (analog input types). Members as the user interfaces use them.
namespace ACT20CInterfacesLib
{
    public enum EANALOGINPUTTYPE
    {
        EANALOGINPUTTYPE_CURRENT = 0,
        EANALOGINPUTTYPE_VOLTAGE = 1,
    }
}
