/*
 * Adds no members of its own. It reuses the non-modal marshaller's behaviour for a real
 * IDtmUiFunctionNonModal object and also declares the modal remoteable interface, so one
 * marshaller instance can be handed out as either kind.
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
    internal class DtmUiFunctionDualModeMarshaller : DtmUiFunctionNonModalMarshaller, IDtmUiFunctionModalRemoteable
    {
        internal DtmUiFunctionDualModeMarshaller(IDtmUiFunctionNonModal realObject)
            : base(realObject) { }
    }
}
