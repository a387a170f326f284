/*
 * Adds no members. It wraps a non-modal remoteable marshaller and inherits all forwarding from the
 * non-modal proxy while exposing the dual-mode interface to callers.
 */
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.CloseMeRequest;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Marshaller;

using Fdt;
using Cynorix.Dtm;
using Fdt.Frame;
using Cynorix.ClrExtension;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;


namespace AppDomainExtension
{
    internal class DtmUiFunctionDualModeProxy : DtmUiFunctionNonModalProxy, IDtmUiFunctionDualMode
    {

        internal DtmUiFunctionDualModeProxy(IDtmUiFunctionNonModalRemoteable marshaller)
            : base(marshaller) { }
    }
}
