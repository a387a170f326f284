// Stands in for the COM type library enum ACT20CInterfacesLib.EAnalogOutputFailsafeValueMA (fail-safe values, current). Members as the user interfaces use them.
namespace ACT20CInterfacesLib
{
    public enum EAnalogOutputFailsafeValueMA
    {
        AOFMV_DOWNSCALE_00000 = 1,
        AOFMV_DOWNSCALE_03500 = 2,
        AOFMV_UPSCALE_23000 = 3,
    }
}
