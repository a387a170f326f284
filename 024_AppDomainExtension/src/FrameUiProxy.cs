/*
 * Implements IFrameUi for the calling side by forwarding every call to an IFrameUiRemoteable,
 * whose methods take and return carriers. The inherited InvokeSynchronous, InvokeBegin and
 * InvokeEnd helpers wrap plain arguments into carriers and unwrap results. Callers therefore see
 * ordinary types and a standard IAsyncResult Begin/End pair.
 */
using System;
using System.Windows;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.CancelEvent;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Functions;
using Fdt.Frame;
using Fdt.Frame.Ui;
using Fdt.Frame.Storage;
using Cynorix.Communication;

namespace AppDomainExtension
{
internal class FrameUiProxy: ProxyBase<IFrameUiRemoteable>, IFrameUi {
  internal FrameUiProxy(IFrameUiRemoteable marshaller): base(marshaller) {
  } // ctor


	public MessageBoxResult ShowMessageBox(string messageBoxText)	{
		return InvokeSynchronous(Marshaller.ShowMessageBox, messageBoxText);
	} // method
	public MessageBoxResult ShowMessageBox(string messageBoxText, string caption)	{
		return InvokeSynchronous(Marshaller.ShowMessageBox, messageBoxText, caption);
	} // method
	public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button)	{
		return InvokeSynchronous(Marshaller.ShowMessageBox, messageBoxText, caption, button);
	} // method
	public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)	{
		return InvokeSynchronous(Marshaller.ShowMessageBox, messageBoxText, caption, button, icon);
	} // method	

	public MessageBoxResult ShowMessageBox(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult) {
		return InvokeSynchronous(Marshaller.ShowMessageBox, messageBoxText, caption, button, icon, defaultResult);
	} // method	

	/// <summary>
	/// ShowProgress builds its carriers by hand rather than through a helper.
	/// ParameterCarrierFactory wraps the message, and a CallerCancelEventHandlerHolder holds the
	/// cancel handler, which the marshaller turns back into a handler. The returned remoteable
	/// progress object is wrapped in a ProgressUiProxy so the caller can use it as an IProgressUi.
	/// </summary>
	public IProgressUi ShowProgress(string message, CancelEventHandler cancelCallback) {
		return new ProgressUiProxy(Marshaller.ShowProgress(ParameterCarrierFactory.Create(message) , new CallerCancelEventHandlerHolder(cancelCallback)));
	}

	public IAsyncResult BeginOpenDtmUi(UiFunction function, AsyncCallback callback, object asyncState) {
    // The explicit type argument names the one plain value to carry. The helper adapts callback
    // and asyncState into the holder and carrier that the marshaller expects.
    return InvokeBegin<UiFunction>(Marshaller.BeginOpenDtmUi, function , callback , asyncState );
	} 

	public void EndOpenDtmUi(IAsyncResult asyncResult) {
		InvokeEndVoid(Marshaller.EndOpenDtmUi, asyncResult);
	}	

	public IAsyncResult BeginCloseDtmUi(InvokeId invokeId, AsyncCallback callback, object asyncState) {
    return InvokeBegin<InvokeId>(Marshaller.BeginCloseDtmUi, invokeId , callback , asyncState);
	} 

	public void EndCloseDtmUi(IAsyncResult asyncResult) {
		InvokeEndVoid(Marshaller.EndCloseDtmUi, asyncResult);
	}	

	public IAsyncResult BeginOpenDtmUiModal(UiFunction function, AsyncCallback callback, object asyncState) {
    return InvokeBegin<UiFunction>(Marshaller.BeginOpenDtmUiModal, function , callback , asyncState );
	} 

	public FunctionResult EndOpenDtmUiModal(IAsyncResult asyncResult) {
		return InvokeEnd(Marshaller.EndOpenDtmUiModal, asyncResult);
	}	
} // class
} // namespace
