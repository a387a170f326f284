/*
 * Implements IProcessImageValidation over a ProcessImageValidationProxy as a Begin, Cancel and End
 * triple. The progress callback, completion callback and state go to the proxy unchanged. The
 * IAsyncResult from BeginValidateProcessImage is the handle that both CancelValidateProcessImage
 * and EndValidateProcessImage take, and End returns the proxy's bool.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Network;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using AppDomainExtension.Proxy;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Ui;
using Cynorix.ClrExtension;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class ProcessImageValidationLifetimeWrapper : LifetimeWrapperBase<ProcessImageValidationProxy>, IProcessImageValidation
    {
        internal ProcessImageValidationLifetimeWrapper(ProcessImageValidationProxy proxy)
            : base(proxy)
        {
        }

        public IAsyncResult BeginValidateProcessImage(ProcessImageInfo processImageInfo, ProgressCallback progress, AsyncCallback callback, Object asyncState)
        {
            return Proxy.BeginValidateProcessImage(processImageInfo, progress, callback, asyncState);
        }

        public void CancelValidateProcessImage(IAsyncResult asyncResult)
        {
            Proxy.CancelValidateProcessImage(asyncResult);
        }

        public bool EndValidateProcessImage(IAsyncResult asyncResult)
        {
            return Proxy.EndValidateProcessImage(asyncResult);
        }

    }
}
