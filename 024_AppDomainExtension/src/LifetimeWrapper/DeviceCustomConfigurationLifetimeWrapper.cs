/*
 * Wraps a DeviceCustomConfigurationProxy; every IDeviceCustomConfiguration member is met by the
 * inherited forwarding methods.
 */
using Cynorix.Dtm.AccessControl;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class DeviceCustomConfigurationLifetimeWrapper : CustomConfigurationLifetimeWrapper, IDeviceCustomConfiguration
    {
        internal DeviceCustomConfigurationLifetimeWrapper(DeviceCustomConfigurationProxy proxy)
            : base(proxy)
        {
        }
    }
}
