namespace Telsarel.Dtm.Act20cGwt1.Configuration
{
    /// <summary>
    /// Contains data identification constants of the device. 
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// These GUID strings must stay fixed, because saved projects and scans refer to the
        /// driver, type and dataset by these values.
        /// </summary>
        public const string DtmId = "90917572-4b46-4d67-8a0d-270b01a21829";
        public const string DeviceTypeId = "05225d64-4b87-4b53-bf90-e2770036f953";
        public const string DatasetFormatId = "ffb42ced-3697-4989-9b47-8cf156137277";
    }
}
