using SydaRio.DtmManager.Parameter.Model;
using Unity; using Unity.Lifetime; using Unity.Injection;
using Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model;
using Telsarel.Dtm.Common.BusinessLogic;
using Telsarel.Dtm.Common.BusinessLogic.Model;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic
{
    /// <summary>
    /// Creates parameter datasets as model instances required for basic DTM functions
    /// </summary>
    public class Act20pPriveLorDeviceModelFactory : DeviceModelFactoryBase
    {
        /// <summary>
        /// The container is passed to the base class, which exposes it as Container for the dataset
        /// factories below.
        /// </summary>
        public Act20pPriveLorDeviceModelFactory(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Creates a dataset containing all parameters and groups in their offline state.
        /// GetAllGroups and GetAllParameters will return all groups and parameter available.
        /// </summary>
        /// <returns></returns>
        public override OfflineParameterModel CreateOfflineDataSet()
        {
            // resolve dependency specific to the dynamic extensions
            IDeviceModelDefinition deviceModelDefinition = Container.Resolve<IDeviceModelDefinition>();

            // The device model definition is resolved on every call, so each dataset gets whatever
            // instance the container registration yields at that moment.
            return new Act20pPriveLorOfflineDataSet(deviceModelDefinition);
        }

        /// <summary>
        /// Creates a dataset containing all parameters and groups in their online state.
        /// GetAllGroups and GetAllParameters will return all groups and parameter available.
        /// </summary>
        /// <returns></returns>
        public override OnlineParameterModel CreateOnlineDataSet()
        {
            // resolve dependency specific to the dynamic extensions
            IDeviceModelDefinition deviceModelDefinition = Container.Resolve<IDeviceModelDefinition>();

            // Same resolution as the offline dataset, so both datasets describe the same parameter
            // set and groups.
            return new Act20pPriveLorOnlineDataSet(deviceModelDefinition);
        }
    }
}
