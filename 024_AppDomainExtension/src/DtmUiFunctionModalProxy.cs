/*
 * Caller-side proxy for a modal UI function. It inherits ControlLoaded forwarding and the general
 * UI function calls from the control-function proxy and adds nothing of its own.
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
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;


namespace AppDomainExtension
{
	internal class DtmUiFunctionModalProxy : DtmUiControlFunctionProxy, IDtmUiFunctionModal
	{
		internal DtmUiFunctionModalProxy(IDtmUiFunctionModalRemoteable marshaller)
            : base(marshaller)	{}

    }
}
