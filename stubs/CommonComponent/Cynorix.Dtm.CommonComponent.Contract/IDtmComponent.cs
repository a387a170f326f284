// Stand-in for Cynorix.Dtm.CommonComponent.Contract.IDtmComponent, an interface of the DTM component runtime (only what the parts call).
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Frame;
using Fdt.Frame.Storage;

namespace Cynorix.Dtm.CommonComponent.Contract
{
    public interface IDtmComponent
    {
        IDataset Dataset { get; }
        IDtmOperationController DtmOperation { get; }
        IFrameApplication FrameApplication { get; }
        IFunctionController Functions { get; }
        IDtmLogger Logger { get; }
        IParentCommunicationChannel ParentCommunicationChannel { get; }
        IDtmRuntimeInformation RuntimeInformation { get; }

        /// <summary>The channels the DTM offers its children.</summary>
        IDtmChannels Channels { get; }
    }
}
