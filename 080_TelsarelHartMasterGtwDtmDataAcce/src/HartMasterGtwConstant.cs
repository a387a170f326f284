using Telsarel.Core.Shared;
using System.Collections.Generic;
using Telsarel.HartMasterGtw.Dtm.DataAccess.Properties;

namespace Telsarel.HartMasterGtw.Dtm.DataAccess
{
    /// <summary>
    /// Provides access to all constants related to the DTM
    /// </summary>
    public static class HartMasterGtwConstant
    {
        /// <summary>
        /// Function id of the HART device monitor page. The value must match the id the page is
        /// registered under, so changing it here alone would break the lookup of that page.
        /// </summary>
        public const int HartDeviceMonitorPageFunctionId = 7;
        /// <summary>
        /// Contains all hartdevice status codes and description
        /// </summary>
        public static readonly Dictionary<uint, (string, string)> HartDeviceStatusCodes = new Dictionary<uint, (string, string)>() {
            { 0u, (Resources.HartDeviceStatusNoDevice, Resources.HartDeviceStatusNoDevice) },
            { 1u, (Resources.HartDeviceStatusOnline, Resources.HartDeviceStatusOnlineDescription) },
            { 2u, (Resources.HartDeviceStatusTunneling, Resources.HartDeviceStatusTunnelingDescription) },
            { 3u, (Resources.HartDeviceStatusError, Resources.HartDeviceStatusError) }
        };
        /// <summary>
        /// Topic name for read the hart master station data
        /// </summary>
        public static readonly Topic ReadHartMasterStationDataTopic = new Topic("hartmasterstationdata.data.read.topic");
        /// <summary>
        /// Topic name for read the hart master station setup
        /// </summary>
        public static readonly Topic ReadHartMasterStationSetupTopic = new Topic("hartmasterstationdata.setup.read.topic");
    }
}
