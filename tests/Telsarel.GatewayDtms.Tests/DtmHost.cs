using System.Linq;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.Configuration;
using Cynorix.Dtm.CommonComponent.Infrastructure;
using Fdt;
using Fdt.Frame;
using static Fdt.UserInfo;
using Telsarel.Core.Implementations;

namespace Telsarel.GatewayDtms.Tests
{
    /// <summary>
    /// Runs a DTM the way the runtime does: the catalogue from its [DtmConfiguration] class, a component
    /// with an in-memory data set, and its [DtmDeviceModel] class initialised for a new data set.
    /// </summary>
    public class DtmHost<TModel> where TModel : CoreDeviceModel, new()
    {
        public DtmHost(CoreDtmConfiguration configuration, string deviceTypeName = null, IFrameApplication frame = null)
        {
            configuration.Initialize(null, null, null);
            Configuration = configuration;
            var deviceTypes = configuration.GetDeviceTypes(null).Cast<ITypeConfiguration>().ToArray();
            var active = deviceTypes.First(t => deviceTypeName == null || t.Identity.Name == deviceTypeName);
            RuntimeInformation = new DtmRuntimeInformation(configuration.DtmIdentity, deviceTypes, active.Identity.Id, new UserInfo("tester", UserLevel.Maintenance));
            Component = new DtmComponent(RuntimeInformation, new DtmDataset(), frame);
            Model = new TModel();
            Model.Initialize(Component, DatasetState.New, new FdtList<ChangedTopologyNodes>(), null);
        }

        public CoreDtmConfiguration Configuration { get; }
        public DtmRuntimeInformation RuntimeInformation { get; }
        public DtmComponent Component { get; }
        public TModel Model { get; }
        public DtmChannels Channels => (DtmChannels)Component.Channels;
    }
}
