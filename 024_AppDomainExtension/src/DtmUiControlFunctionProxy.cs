/*
 * Caller-side proxy for IDtmUiControlFunction built on the general UI function proxy.
 * ControlLoaded is forwarded by casting the inherited Marshaller to the control-specific
 * remoteable interface.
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
	internal class DtmUiControlFunctionProxy : DtmUiFunctionProxy, IDtmUiControlFunction
	{
        internal DtmUiControlFunctionProxy(IDtmUiControlFunctionRemoteable marshaller)
            : base(marshaller)	{}

		public object CreateControl()
		{
			return null; 
		}

		public void ControlLoaded()
		{
            // The cast relies on the constructor having received an
            // IDtmUiControlFunctionRemoteable.
            InvokeSynchronousVoid(((IDtmUiControlFunctionRemoteable)Marshaller).ControlLoaded);
		}
	}
}
