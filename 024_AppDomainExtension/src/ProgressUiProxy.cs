/*
 * Gives the caller an IProgressUi backed by an IProgressUiRemoteable. UpdateProgress carries the
 * info through the inherited helper, and Dispose is passed straight on.
 */
using System;
using AppDomainExtension.Proxy;
using Fdt;
using Fdt.Frame.Ui;

namespace AppDomainExtension
{
internal class ProgressUiProxy: ProxyBase<IProgressUiRemoteable>, IProgressUi, IDisposable {
  internal ProgressUiProxy(IProgressUiRemoteable marshaller): base(marshaller) {
  } // ctor


  public void Dispose() {
    Marshaller.Dispose();
  } // method

  public void UpdateProgress(ProgressInfo progressInfo) {
    InvokeSynchronousVoid(Marshaller.UpdateProgress, progressInfo);
  } // method
} // class
} // namespace
