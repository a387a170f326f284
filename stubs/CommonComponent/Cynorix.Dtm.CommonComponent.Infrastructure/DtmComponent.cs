// Stand-in for the DTM component runtime's component object: what the runtime hands a DTM's
// device model in Initialize (dataset, operation controller, logger, function controller,
// runtime information, the frame and the parent channel).
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Infrastructure
{
    public class DtmComponent : IDtmComponent
    {
        public DtmComponent(IDtmRuntimeInformation runtimeInformation, IParentCommunicationChannel parentCommunicationChannel, IFrameApplication frameApplication)
        {
            RuntimeInformation = runtimeInformation;
            ParentCommunicationChannel = parentCommunicationChannel;
            FrameApplication = frameApplication;
            Dataset = new DtmDataset();
            DtmOperation = new DtmOperationController();
            Functions = new FunctionController();
            Logger = new DtmLogger();
        }

        /// <summary>Gets or sets the runtime's controller of the DTM's channels (none unless the host sets one).</summary>
        public Cynorix.Dtm.CommonComponent.Contract.Topology.IChannelController Channels { get; set; } = new DtmChannels();

        /// <summary>A component on a given data set; the parent channel is set once the DTM is placed below a parent.</summary>
        public DtmComponent(DtmRuntimeInformation runtimeInformation, IDataset dataset, IFrameApplication frameApplication = null)
        {
            RuntimeInformation = runtimeInformation;
            Dataset = dataset ?? new DtmDataset();
            FrameApplication = frameApplication;
            DtmOperation = new DtmOperationController();
            Functions = new FunctionController();
            Logger = new DtmLogger();
        }

        public IDataset Dataset { get; private set; }

        public IDtmOperationController DtmOperation { get; private set; }

        public IFrameApplication FrameApplication { get; private set; }

        public IFunctionController Functions { get; private set; }

        public IDtmLogger Logger { get; private set; }

        public IParentCommunicationChannel ParentCommunicationChannel { get; set; }

        public IDtmRuntimeInformation RuntimeInformation { get; private set; }
    }
}
