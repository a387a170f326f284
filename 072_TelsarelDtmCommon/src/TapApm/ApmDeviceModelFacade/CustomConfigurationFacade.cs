using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public abstract partial class CustomConfigurationFacade<TCore> : Facade<TCore>, ICustomConfiguration 
                                                                            where TCore : ICustomConfigurationAsync
    {
        /// <summary>
        /// The core must implement ICustomConfigurationAsync; derived facades choose the device or
        /// instance variant.
        /// </summary>
        protected CustomConfigurationFacade(TCore core) : base(core)
        {

        }
    }

    /// <summary>
    /// Device variant of the custom configuration facade; it adds no members of its own.
    /// </summary>
    public class DeviceCustomConfigurationFacade : CustomConfigurationFacade<IDeviceCustomConfigurationAsync>, IDeviceCustomConfiguration
    {
        public DeviceCustomConfigurationFacade(IDeviceCustomConfigurationAsync deviceCustomConfiguration)
            : base(deviceCustomConfiguration)
        {

        }
    }

    /// <summary>
    /// Instance variant of the custom configuration facade; it adds no members of its own.
    /// </summary>
    public class InstanceCustomConfigurationFacade : CustomConfigurationFacade<IInstanceCustomConfigurationAsync>, IInstanceCustomConfiguration
    {
        public InstanceCustomConfigurationFacade(IInstanceCustomConfigurationAsync instanceCustomConfiguration)
            : base(instanceCustomConfiguration)
        {

        }
    }
}
