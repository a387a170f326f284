// Stand-in for the DTM component runtime type of this name (no registry serves it): only what the parts call.
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt.Frame;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Contract
{

    /// <summary>What the runtime gives a DTM's business logic: its run-time information, data set, operations and frame.</summary>
    public interface IDtmComponent
    {
        IDtmRuntimeInformation RuntimeInformation { get; }

        IDataset Dataset { get; }

        IDtmOperationController DtmOperation { get; }

        IDtmFunctions Functions { get; }

        IFrameApplication FrameApplication { get; }

        /// <summary>The channels the DTM offers its children.</summary>
        IDtmChannels Channels { get; }

        /// <summary>The parent's channel; null while the DTM has no parent.</summary>
        ParentCommunicationChannel ParentCommunicationChannel { get; }
    }
}
