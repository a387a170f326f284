/*
 * Component contract that hands a device model its surroundings: channels, dataset, frame
 * application, function controller, logger, parent communication channel and runtime information,
 * plus the wrapped underlying component.
 */
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt.Frame.Storage;

namespace Telsarel.Dtm.Common.TapApm.TapDtmComponent
{
    public interface IDtmComponentAsync 
    {
        IChannelController Channels { get; }

        IDataset Dataset { get; }

        IFrameApplicationAsync FrameApplication { get; }

        Cynorix.Dtm.CommonComponent.Contract.IFunctionController Functions { get; }

        Cynorix.Dtm.CommonComponent.Contract.IDtmLogger Logger { get; }

        /// <summary>
        /// The parent channel gives communication and scanning toward the device through
        /// asynchronous contracts.
        /// </summary>
        IParentCommunicationChannelAsync ParentCommunicationChannel { get; }

        Cynorix.Dtm.CommonComponent.Contract.IDtmRuntimeInformation RuntimeInformation { get; }

        /// <summary>
        /// Wrapped <see cref="Fdt.Dtm.CommonComponent.Contract.IDtmComponent"/> object.
        /// </summary>
        [System.Obsolete("It is not recommended to use this property")]
        Cynorix.Dtm.CommonComponent.Contract.IDtmComponent WrappedComponent { get; }
    }

}
