using Telsarel.Dtm.Act20cCM.Configuration;
using Telsarel.Dtm.Act20cCM.Shared.Resources;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    /// Wrapper class for all order numbers.
    /// </summary>
    public static class OrderNumbers
    {
        /// <summary>
        /// Order number for CMT10 with screw connection.
        /// </summary>
        private const string OrderNumberCmt10Screw = "1510240000";


        /// <summary>
        /// Order number for CMT10 with push in connection; returned together with the screw variant
        /// by GetOrderNumber.
        /// </summary>
        private const string OrderNumberCmt10PushIn = "1549990000";


        /// <summary>
        /// Order number for CMT60 with screw connection..
        /// </summary>
        private const string OrderNumberCmt60Screw = "1510420000";

        /// <summary>
        /// Order number for CMT60 with push in connection.
        /// </summary>
        private const string OrderNumberCmt60PushIn = "1550020000";


        /// <summary>
        /// Order number for CMl10 with screw connection.
        /// </summary>
        private const string OrderNumberCml10Screw = "2044840000";


        /// <summary>
        /// Order number for CMl10 with push in connection.
        /// </summary>
        private const string OrderNumberCml10PushIn = "2489900000";


        /// <summary>
        /// Gets the order number.
        /// </summary>
        /// <param name="activeDeviceType">Type of the active device.</param>
        public static string GetOrderNumber(System.Guid activeDeviceType)
        {
            // Each supported device type yields both its screw and push in order numbers in one
            // string built from the resource format.
            if (activeDeviceType == Constants.Cmt10DeviceTypeId)
            {
                return string.Format(TextResources.OrderNumber_Format, OrderNumberCmt10Screw, OrderNumberCmt10PushIn);
            }

            if (activeDeviceType == Constants.Cmt60DeviceTypeId)
            {
                return string.Format(TextResources.OrderNumber_Format, OrderNumberCmt60Screw, OrderNumberCmt60PushIn);
            }

            if (activeDeviceType == Constants.Cml10DeviceTypeId)
            {
                return string.Format(TextResources.OrderNumber_Format, OrderNumberCml10Screw, OrderNumberCml10PushIn);
            }

            // Any device type other than CMT10, CMT60 or CML10 is rejected rather than given an
            // empty order number.
            throw new System.InvalidOperationException("Unknown device Type.");
        }
    }
}
