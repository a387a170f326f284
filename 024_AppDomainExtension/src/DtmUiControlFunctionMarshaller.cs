/*
 * Marshaller for IDtmUiControlFunction that adds control creation and the loaded notification to
 * the general UI function marshaller. It reaches the control-specific members by casting the
 * RealObject it inherits.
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
    internal class DtmUiControlFunctionMarshaller : DtmUiFunctionMarshaller, IDtmUiControlFunctionRemoteable
    {
        internal DtmUiControlFunctionMarshaller(IDtmUiControlFunction realObject)
            :base(realObject) {}

        #region IDtmUiControlFunctionRemoteable Members

        public object CreateControl()
        {
            // The object built by the real function is returned as is, without being wrapped in a
            // carrier.
            return ((IDtmUiControlFunction)RealObject).CreateControl();
        }

        public void ControlLoaded()
        {
            // The notification goes through the base synchronous helper rather than being called
            // directly.
            InvokeSynchronousVoid(((IDtmUiControlFunction)RealObject).ControlLoaded);
        }
        #endregion IDtmUiControlFunctionRemoteable Members

    }
}
