// Stands in for ExtendedInstanceData.CustomUiFunctions, the dtmMANAGER's numbers of the custom user interface functions
// (99 is the device identification, handled like the online parameterization).
namespace ExtendedInstanceData
{
    public static class CustomUiFunctions
    {
        public const int DeviceIdentification = 99;
    }
}
