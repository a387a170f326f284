/*
 * Declares the standard actions proxy and its caller-facing change delegate, null while nobody
 * listens.
 */
using AppDomainExtension.Proxy;
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class StandardActionsProxy : ProxyBase<IStandardActionsRemoteable>, IStandardActions
    {
        private StandardActionItemSetChangedHandler _standardActionItemSetChangedHandler;
    }
}
