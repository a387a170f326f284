/*
 * Fixed GUID strings that identify the DTM, its device type and the dataset format it uses.
 */
namespace Telsarel.Dtm.Act20pPriveLor.Configuration
{
    internal static class Constants
    {
        public const string DtmId = "c85e3dbd-b906-462e-aada-6c6e931c7bbc";

        public const string DeviceTypeId = "5744a8f1-c5ab-45a1-863b-04c93fdcb34c";
        public const string DatasetFormatId = "eeb61cd6-5b12-4e4a-ac5c-ff308c96b2cc";
    }
}
