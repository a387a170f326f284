/*
 * Declares the modal remoteable interface on top of the control-function marshaller. It adds no
 * members, so a modal function exposes the same CreateControl, ControlLoaded, init and close
 * behaviour.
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
    internal class DtmUiFunctionModalMarshaller : DtmUiControlFunctionMarshaller, IDtmUiFunctionModalRemoteable
    {
        internal DtmUiFunctionModalMarshaller(IDtmUiFunctionModal realObject)
            :base(realObject) {}


    }
}
