/*
 * Moves the sub-topology operations across the marshaller/proxy boundary as asynchronous Begin/End
 * pairs. SubTopologyProxy implements ISubTopology by handing each call to the matching
 * ISubTopologyRemoteable method through the inherited InvokeBegin, InvokeEnd and InvokeEndVoid
 * helpers. SubTopologyMarshaller implements that remoteable interface by forwarding to the real
 * ISubTopology in the same way. The three validation pairs end with a bool, the three notification
 * pairs end with nothing, and the address pair ends with a list and also passes on a progress
 * callback. Neither class declares fields of its own.
 */
using System;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Marshaller;
using AppDomainExtension.Proxy;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;

namespace AppDomainExtension
{

    internal class SubTopologyMarshaller : MarshallerBase<ISubTopology>, ISubTopologyRemoteable
  {
    internal SubTopologyMarshaller(ISubTopology realObject) : base(realObject) { }

    public CalleAsyncResultCarrier BeginValidateAddChild(ParameterCarrier<TypeInfo> typeInfo, ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> dtmSystemTagOfPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      // The type arguments are written out here and in BeginValidateRepositionChild, but
      // BeginChildAdded and BeginChildRepositioned have the same shape and leave them to
      // inference. Either way the carriers, callback holder and state go to InvokeBegin in
      // declaration order.
      return InvokeBegin<TypeInfo, Guid, Guid>(RealObject.BeginValidateAddChild, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    /// <summary>
    /// The validation answer crosses the boundary wrapped in ParameterCarrier&lt;bool&gt;; the
    /// proxy's EndValidateAddChild hands its caller a plain bool.
    /// </summary>
    public ParameterCarrier<bool> EndValidateAddChild(CalleAsyncResultCarrier asyncResult)
    {
      return InvokeEnd(RealObject.EndValidateAddChild, asyncResult);
    }

    public CalleAsyncResultCarrier BeginValidateRepositionChild(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> dtmSystemTagOfPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      return InvokeBegin<Guid, Guid>(RealObject.BeginValidateRepositionChild, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    public ParameterCarrier<bool> EndValidateRepositionChild(CalleAsyncResultCarrier asyncResult)
    {
      return InvokeEnd(RealObject.EndValidateRepositionChild, asyncResult);
    }

    public CalleAsyncResultCarrier BeginChildAdded(ParameterCarrier<TypeInfo> typeInfo, ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> dtmSystemTagOfPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      // Takes the same arguments as BeginValidateAddChild but is paired with a void End, so
      // completion carries no value back.
      return InvokeBegin(RealObject.BeginChildAdded, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    public void EndChildAdded(CalleAsyncResultCarrier asyncResult)
    {
      // InvokeEndVoid still takes the carrier produced by BeginChildAdded, even though nothing is
      // returned.
      InvokeEndVoid(RealObject.EndChildAdded, asyncResult);
    }

    public CalleAsyncResultCarrier BeginChildRepositioned(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Guid> dtmSystemTagOfPredecessor, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      return InvokeBegin(RealObject.BeginChildRepositioned, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    public void EndChildRepositioned(CalleAsyncResultCarrier asyncResult)
    {
      InvokeEndVoid(RealObject.EndChildRepositioned, asyncResult);
    }

    /// <summary>
    /// Removal identifies the child by its tag alone, so both this call and BeginChildRemoved take
    /// a single Guid carrier.
    /// </summary>
    public CalleAsyncResultCarrier BeginValidateRemoveChild(ParameterCarrier<Guid> dtmSystemTag, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      return InvokeBegin(RealObject.BeginValidateRemoveChild, dtmSystemTag, callback, asyncState);
    }

    public ParameterCarrier<bool> EndValidateRemoveChild(CalleAsyncResultCarrier asyncResult)
    {
      return InvokeEnd(RealObject.EndValidateRemoveChild, asyncResult);
    }

    public CalleAsyncResultCarrier BeginChildRemoved(ParameterCarrier<Guid> dtmSystemTag, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      return InvokeBegin(RealObject.BeginChildRemoved, dtmSystemTag, callback, asyncState);
    }

    public void EndChildRemoved(CalleAsyncResultCarrier asyncResult)
    {
      InvokeEndVoid(RealObject.EndChildRemoved, asyncResult);
    }

    /// <summary>
    /// This is the only call here that also carries a CallerFdtProgressCallbackHolder. It sits
    /// between the mode and the completion callback, in the same order as the real method's
    /// parameters.
    /// </summary>
    public CalleAsyncResultCarrier BeginSetChildrenAddresses(ParameterCarrier<FdtList<DeviceAddressInfo>> addressList, ParameterCarrier<SetDeviceAddressMethod> setAddressMode, CallerFdtProgressCallbackHolder progress, CallerAsyncCallbackHolder callback, ParameterCarrier<object> asyncState)
    {
      return InvokeBegin(RealObject.BeginSetChildrenAddresses, addressList, setAddressMode, progress, callback, asyncState);
    }

    /// <summary>
    /// The carrier wraps the list returned by the real object's End call, not the list that was
    /// passed to BeginSetChildrenAddresses.
    /// </summary>
    public ParameterCarrier<FdtList<DeviceAddressInfo>> EndSetChildrenAddresses(CalleAsyncResultCarrier asyncResult)
    {
      return InvokeEnd(RealObject.EndSetChildrenAddresses, asyncResult);
    }
  }

  internal class SubTopologyProxy : ProxyBase<ISubTopologyRemoteable>, ISubTopology
  {
    internal SubTopologyProxy(ISubTopologyRemoteable marshaller) : base(marshaller) { }

    /// <summary>
    /// Plain values come in here, but Marshaller.BeginValidateAddChild takes carriers and a
    /// callback holder. The call therefore goes through the inherited InvokeBegin instead of
    /// calling the marshaller directly.
    /// </summary>
    public IAsyncResult BeginValidateAddChild(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginValidateAddChild, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    /// <summary>
    /// InvokeEnd yields a bool here from Marshaller.EndValidateAddChild, whose return type is
    /// ParameterCarrier&lt;bool&gt;.
    /// </summary>
    public bool EndValidateAddChild(IAsyncResult asyncResult)
    {
      return InvokeEnd(Marshaller.EndValidateAddChild, asyncResult);
    }

    public IAsyncResult BeginValidateRepositionChild(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginValidateRepositionChild, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    public bool EndValidateRepositionChild(IAsyncResult asyncResult)
    {
      return InvokeEnd(Marshaller.EndValidateRepositionChild, asyncResult);
    }

    public IAsyncResult BeginChildAdded(TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginChildAdded, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    /// <summary>
    /// Pairs with BeginChildAdded; the result passed in must be the one that call returned.
    /// </summary>
    public void EndChildAdded(IAsyncResult asyncResult)
    {
      InvokeEndVoid(Marshaller.EndChildAdded, asyncResult);
    }

    public IAsyncResult BeginChildRepositioned(Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginChildRepositioned, dtmSystemTag, dtmSystemTagOfPredecessor, callback, asyncState);
    }

    public void EndChildRepositioned(IAsyncResult asyncResult)
    {
      InvokeEndVoid(Marshaller.EndChildRepositioned, asyncResult);
    }

    /// <summary>
    /// The single-tag shape mirrors the marshaller side, so the argument order stays dtmSystemTag,
    /// callback, state.
    /// </summary>
    public IAsyncResult BeginValidateRemoveChild(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginValidateRemoveChild, dtmSystemTag, callback, asyncState);
    }

    public bool EndValidateRemoveChild(IAsyncResult asyncResult)
    {
      return InvokeEnd(Marshaller.EndValidateRemoveChild, asyncResult);
    }

    public IAsyncResult BeginChildRemoved(Guid dtmSystemTag, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginChildRemoved, dtmSystemTag, callback, asyncState);
    }

    public void EndChildRemoved(IAsyncResult asyncResult)
    {
      InvokeEndVoid(Marshaller.EndChildRemoved, asyncResult);
    }

    /// <summary>
    /// A plain ProgressCallback is accepted here where Marshaller.BeginSetChildrenAddresses expects
    /// a CallerFdtProgressCallbackHolder. Argument order must stay aligned with the marshaller's
    /// parameter list, or the values would reach the wrong parameters.
    /// </summary>
    public IAsyncResult BeginSetChildrenAddresses(FdtList<DeviceAddressInfo> addressList, SetDeviceAddressMethod setAddressMode, ProgressCallback progress, AsyncCallback callback, object asyncState)
    {
      return InvokeBegin(Marshaller.BeginSetChildrenAddresses, addressList, setAddressMode, progress, callback, asyncState);
    }

    /// <summary>
    /// Returns the list that comes back through the marshaller's End call, not the list given to
    /// BeginSetChildrenAddresses.
    /// </summary>
    public FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
    {
      return InvokeEnd(Marshaller.EndSetChildrenAddresses, asyncResult);
    }
  }
}
