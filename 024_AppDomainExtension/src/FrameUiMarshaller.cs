/*
 * Takes frame UI requests whose arguments arrive in carriers and forwards each one to the real
 * IFrameUi, which the base class holds as RealObject. Message boxes go through InvokeSynchronous.
 * Each asynchronous DTM UI operation is split into an InvokeBegin call and an InvokeEnd or
 * InvokeEndVoid call, so the carrier a Begin method returns must be handed back to the matching
 * End method. A progress display is returned wrapped in its own marshaller.
 */
using Fdt;
using Cynorix.Dtm.Functions;
using Fdt.Frame.Ui;
using System.Windows;

namespace AppDomainExtension
{
using Carriers.AsyncCallback;
using Carriers.AsyncResult;
using Carriers.CancelEvent;
using Carriers.Parameter;
using Marshaller;

internal class FrameUiMarshaller : MarshallerBase<IFrameUi>, IFrameUiRemoteable {
	internal FrameUiMarshaller(IFrameUi realObject) : base(realObject) {
	}

	/// <summary>
	/// The five overloads match the real ones one to one. Each passes as many carriers as the real
	/// overload takes parameters, and the MessageBoxResult comes back inside a carrier.
	/// </summary>
	public ParameterCarrier<MessageBoxResult> ShowMessageBox(ParameterCarrier<string> messageBoxText) {
    return InvokeSynchronous(RealObject.ShowMessageBox, messageBoxText);
	}
	
	public ParameterCarrier<MessageBoxResult> ShowMessageBox(ParameterCarrier<string> messageBoxText, ParameterCarrier<string> caption) {
    return InvokeSynchronous(RealObject.ShowMessageBox, messageBoxText, caption);
	}
    
	public ParameterCarrier<MessageBoxResult> ShowMessageBox(ParameterCarrier<string> messageBoxText, ParameterCarrier<string> caption, ParameterCarrier<MessageBoxButton> button) {
    return InvokeSynchronous(RealObject.ShowMessageBox, messageBoxText, caption, button);
	}
    
	public ParameterCarrier<MessageBoxResult> ShowMessageBox(ParameterCarrier<string> messageBoxText, ParameterCarrier<string> caption, ParameterCarrier<MessageBoxButton> button, ParameterCarrier<MessageBoxImage> icon)	{
    return InvokeSynchronous(RealObject.ShowMessageBox, messageBoxText, caption, button, icon);
	}

	public ParameterCarrier<MessageBoxResult> ShowMessageBox(ParameterCarrier<string> messageBoxText, ParameterCarrier<string> caption, ParameterCarrier<MessageBoxButton> button, ParameterCarrier<MessageBoxImage> icon, ParameterCarrier<MessageBoxResult> defaultResult)	{
    return InvokeSynchronous(RealObject.ShowMessageBox, messageBoxText, caption, button, icon, defaultResult);
	}

	public IProgressUiRemoteable ShowProgress(ParameterCarrier<string> message, CallerCancelEventHandlerHolder cancelCallback) {
    // SafeGet unwraps the message. The caller's cancel holder is rebuilt into a CancelEventHandler
    // that the real progress display can invoke. The returned progress object is wrapped in a
    // ProgressUiMarshaller so that later UpdateProgress and Dispose calls reach it.
    return new ProgressUiMarshaller(RealObject.ShowProgress(SafeGet(message), new CalleCancelEventHandlerHolder(cancelCallback).GetCancelEventHandler()));
	}

	public CalleAsyncResultCarrier BeginOpenDtmUi(ParameterCarrier<UiFunction> function, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState) {
    return InvokeBegin(RealObject.BeginOpenDtmUi, function , callback , asyncState);
  }  

	/// <summary>
	/// The asyncResult passed here must be the carrier that BeginOpenDtmUi returned.
	/// </summary>
	public void EndOpenDtmUi(CalleAsyncResultCarrier asyncResult) {
		InvokeEndVoid(RealObject.EndOpenDtmUi, asyncResult);
	}
	
	public CalleAsyncResultCarrier BeginCloseDtmUi(ParameterCarrier<InvokeId> invokeId, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState) {
    return InvokeBegin(RealObject.BeginCloseDtmUi, invokeId , callback , asyncState);
  }  

	public void EndCloseDtmUi(CalleAsyncResultCarrier asyncResult) {
		InvokeEndVoid(RealObject.EndCloseDtmUi, asyncResult);
	}
	
	public CalleAsyncResultCarrier BeginOpenDtmUiModal(ParameterCarrier<UiFunction> function, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState) {
    return InvokeBegin(RealObject.BeginOpenDtmUiModal, function , callback , asyncState);
  }  

	/// <summary>
	/// Of the three End methods, only this one returns a value: the modal UI's FunctionResult,
	/// inside a carrier.
	/// </summary>
	public ParameterCarrier<FunctionResult> EndOpenDtmUiModal(CalleAsyncResultCarrier asyncResult) {
		return InvokeEnd(RealObject.EndOpenDtmUiModal, asyncResult);
	}
}
} // namespace
