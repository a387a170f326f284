// Stands in for the COM type library enum ACT20CInterfacesLib.EAnalogOutputFailsafeValueV (fail-safe values, voltage). Members as the user interfaces use them.
namespace ACT20CInterfacesLib
{
    public enum EAnalogOutputFailsafeValueV
    {
        AOFVV_DOWNSCALE_00000 = 1,
        AOFVV_DOWNSCALE_00500 = 2,
        AOFVV_UPSCALE_05500 = 3,
        AOFVV_UPSCALE_11000 = 4,
    }
}
