/*
 * Presents an IDtmComponent through IDtmComponentAsync. The frame application and the parent
 * communication channel are replaced by task-based wrappers. Channels, dataset, functions, logger
 * and runtime information are read straight from the component on each access, and
 * WrappedComponent returns the original component.
 */
using Cynorix.Dtm.CommonComponent.Contract;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent.Wrappers
{
    internal class DtmComponentAsync : IDtmComponentAsync
    {
        private readonly IDtmComponent _dtmComponent;
        public DtmComponentAsync(IDtmComponent dtmComponent)
        {
            _dtmComponent = dtmComponent;
            // The lambdas capture the constructor argument and read its FrameApplication and
            // ParentCommunicationChannel only when the wrappers are used, so values the component
            // sets later are still seen. The wrapper objects themselves are created only once,
            // here.
            FrameApplication = new FrameApplicationAsync(() => dtmComponent.FrameApplication);
            ParentCommunicationChannel = new ParentCommunicationChannelAsync(() => dtmComponent.ParentCommunicationChannel);
        }

        public Cynorix.Dtm.CommonComponent.Contract.Topology.IChannelController Channels
        {
            get { return _dtmComponent.Channels; }
        }

        public Fdt.Frame.Storage.IDataset Dataset
        {
            get { return _dtmComponent.Dataset; }
        }

        public IFrameApplicationAsync FrameApplication { get; }

        public Cynorix.Dtm.CommonComponent.Contract.IFunctionController Functions
        {
            get { return _dtmComponent.Functions; }
        }

        public Cynorix.Dtm.CommonComponent.Contract.IDtmLogger Logger
        {
            get { return _dtmComponent.Logger; }
        }

        public IParentCommunicationChannelAsync ParentCommunicationChannel { get; }

        public Cynorix.Dtm.CommonComponent.Contract.IDtmRuntimeInformation RuntimeInformation
        {
            get { return _dtmComponent.RuntimeInformation; }
        }

        public IDtmComponent WrappedComponent
        {
            get { return _dtmComponent; }
        }
    }
}
