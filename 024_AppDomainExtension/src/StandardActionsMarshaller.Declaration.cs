/*
 * Declares the standard actions marshaller and its remoteable change delegate, which is null until
 * the first remote subscriber is added.
 */
using AppDomainExtension.Marshaller;
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class StandardActionsMarshaller : MarshallerBase<Cynorix.Dtm.Ui.IStandardActions>, IStandardActionsRemoteable
    {
        private StandardActionItemSetChangedHandlerRemoteable _standardActionItemSetChangedHandlerRemoteable;
    }
}
