// Stand-in for the DTM component runtime's loading of a DTM (no registry serves it): it finds the DTM's
// [DtmConfiguration] and [DtmDeviceModel] classes in its assemblies, lists the device types as the
// catalogue does, creates the device model for a new data set and hands it the parent's channel.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt;
using Fdt.Frame;
using static Fdt.UserInfo;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DtmRuntime
    {
        /// <summary>Creates the DTM's catalogue class from its assemblies and initialises it.</summary>
        public static IDtmConfiguration LoadConfiguration(params Assembly[] assemblies)
        {
            var configuration = (IDtmConfiguration)Activator.CreateInstance(FindType<DtmConfigurationAttribute>(assemblies));
            configuration.Initialize(null, null, null);
            return configuration;
        }

        /// <param name="assemblies">The DTM's assemblies, holding its configuration and device model classes.</param>
        /// <param name="parent">The parent's channel to the device, or null for a DTM that stays offline.</param>
        public DtmRuntime(IChildCommunication parent, UserLevel userLevel, params Assembly[] assemblies)
            : this(parent, "Channel 0", userLevel, null, DatasetState.New, assemblies)
        {
        }

        /// <param name="channelId">The id of the parent's channel the frame places the DTM on.</param>
        /// <param name="frame">The frame application the DTM asks (message boxes, topology), or null.</param>
        public DtmRuntime(IChildCommunication parent, string channelId, UserLevel userLevel, IFrameApplication frame, params Assembly[] assemblies)
            : this(parent, channelId, userLevel, frame, DatasetState.New, assemblies)
        {
        }

        /// <summary>Creates the device model for a data set in the given state (DTMs on SydaRio.DtmManager create theirs for NewInstance).</summary>
        public DtmRuntime(IChildCommunication parent, UserLevel userLevel, DatasetState datasetState, params Assembly[] assemblies)
            : this(parent, "Channel 0", userLevel, null, datasetState, assemblies)
        {
        }

        public DtmRuntime(IChildCommunication parent, string channelId, UserLevel userLevel, IFrameApplication frame, DatasetState datasetState, params Assembly[] assemblies)
        {
            Configuration = LoadConfiguration(assemblies);
            var deviceTypes = GetDeviceTypes(Configuration);
            var identity = (IdentityInfo)Configuration.GetType().GetProperty("DtmIdentity").GetValue(Configuration);
            RuntimeInformation = new DtmRuntimeInformation(identity, deviceTypes, deviceTypes[0].Identity.Id, new UserInfo("user", userLevel));
            Component = new DtmComponent(RuntimeInformation, new DtmDataset(), frame);
            DeviceModel = (IDeviceModel)Activator.CreateInstance(FindType<DtmDeviceModelAttribute>(assemblies));
            DeviceModel.Initialize(Component, datasetState, new FdtList<ChangedTopologyNodes>(), null);
            if (parent != null)
                Component.ParentCommunicationChannel = new ParentCommunicationChannel(new RuntimeParentCommunication(RuntimeInformation, parent, channelId))
                {
                    // The DTM sits on a parent channel that offers the protocols of its device type.
                    SupportedProtocols = deviceTypes[0].BusCategories
                };
        }

        public IDtmConfiguration Configuration { get; }

        public DtmRuntimeInformation RuntimeInformation { get; }

        public DtmComponent Component { get; }

        public IDeviceModel DeviceModel { get; }

        /// <summary>The device types the catalogue lists for the DTM (its resources' GetDeviceTypes).</summary>
        public static ITypeConfiguration[] GetDeviceTypes(IDtmConfiguration configuration)
        {
            var types = (IEnumerable)configuration.GetType().GetMethod("GetDeviceTypes").Invoke(configuration, new object[] { null });
            return types.Cast<ITypeConfiguration>().ToArray();
        }

        private static Type FindType<TAttribute>(Assembly[] assemblies) where TAttribute : Attribute
        {
            return assemblies.SelectMany(a => a.GetTypes()).First(t => t.GetCustomAttribute<TAttribute>() != null);
        }
    }
}
