/*
 * Declares the UI function proxy, whose constructor passes the remoteable marshaller to the base
 * class.
 */
using AppDomainExtension.Proxy;
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class DtmUiFunctionProxy : ProxyBase<IDtmUiFunctionRemoteable>, IDtmUiFunction
    {
        internal DtmUiFunctionProxy(IDtmUiFunctionRemoteable marshaller) : base(marshaller)
        {
        }
    }
}
