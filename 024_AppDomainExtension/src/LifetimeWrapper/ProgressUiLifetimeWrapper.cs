/*
 * Implements IProgressUi over a ProgressUiProxy, passing each progress update and Dispose straight
 * to the proxy; ShowProgress in the frame UI wrapper creates these.
 */
using Fdt;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;
using AppDomainExtension.Proxy;

namespace AppDomainExtension.LifetimeWrapper
{
    internal class ProgressUiLifetimeWrapper : LifetimeWrapperBase<ProgressUiProxy>, IProgressUi
    {
        internal ProgressUiLifetimeWrapper(ProgressUiProxy proxy)
            : base(proxy)
        {
        }

        public void Dispose()
        {
            Proxy.Dispose();
        }

        public void UpdateProgress(ProgressInfo progressInfo)
        {
            Proxy.UpdateProgress(progressInfo);
        }
    }
}
