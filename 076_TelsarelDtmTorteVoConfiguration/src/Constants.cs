/*
 * Holds the fixed identifier strings that the DTM configuration uses for the DTM itself, its
 * device type and its dataset format.
 */
namespace Telsarel.Dtm.TorteVo.Configuration
{
    /// <summary>
    /// Constants for DTM and device
    /// </summary>
    internal static class Constants
    {
        public const string DtmId= "3e8f4164-0370-4997-af0f-91bef2be010f"; 
        public const string DeviceTypeId = "a8981808-60bf-4fd9-b138-7ba8a944b8ac";
        public const string DatasetFormatId = "efdbdfc8-cfc8-4422-bd8a-c8f3a8946453";  
    }
}
