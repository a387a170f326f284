// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{

    /// <summary>
    /// What the runtime hands a DTM's device model: run-time information, data set, operation
    /// controller, functions, the frame and (once the DTM is placed below a parent) the parent's channel.
    /// </summary>
    public class DtmComponent : IDtmComponent
    {
        public DtmComponent(DtmRuntimeInformation runtimeInformation, IDataset dataset, IFrameApplication frameApplication = null)
        {
            RuntimeInformation = runtimeInformation;
            Dataset = dataset;
            FrameApplication = frameApplication;
        }

        public IDtmRuntimeInformation RuntimeInformation { get; }

        public IDataset Dataset { get; }

        public IDtmOperationController DtmOperation { get; } = new DtmOperationController();

        public IDtmFunctions Functions { get; } = new DtmFunctions();

        public IFrameApplication FrameApplication { get; }

        public IDtmChannels Channels { get; } = new DtmChannels();

        public ParentCommunicationChannel ParentCommunicationChannel { get; set; }
    }
}
