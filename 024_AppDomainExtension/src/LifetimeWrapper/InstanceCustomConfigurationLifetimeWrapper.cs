/*
 * Wraps an InstanceCustomConfigurationProxy; every IInstanceCustomConfiguration member is met by
 * the inherited forwarding methods.
 */
using Cynorix.Dtm.AccessControl;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class InstanceCustomConfigurationLifetimeWrapper : CustomConfigurationLifetimeWrapper, IInstanceCustomConfiguration
    {
        internal InstanceCustomConfigurationLifetimeWrapper(InstanceCustomConfigurationProxy proxy)
            : base(proxy)
        {
        }
    }
}
