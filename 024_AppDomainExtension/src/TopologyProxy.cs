/*
 * Exposes ITopology on the calling side by forwarding every call to an ITopologyRemoteable. Node
 * queries, the DTM list and device identity info go through InvokeSynchronous and return at once.
 * Adding, moving, repositioning and removing children, querying supported types and fetching a DTM
 * follow the Begin/End pattern through InvokeBegin and InvokeEnd or InvokeEndVoid. Each End method
 * must receive the IAsyncResult that its matching Begin method returned.
 */
using System;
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
internal class TopologyProxy: ProxyBase<ITopologyRemoteable>, ITopology {
  internal TopologyProxy(ITopologyRemoteable marshaller): base(marshaller) {
  } // ctor


  public ParentTopologyNodes GetParentNodes()	{
    // Calls without parameters are passed as lambdas. Calls that take arguments pass the method
    // group together with the values to carry.
    return InvokeSynchronous(() => Marshaller.GetParentNodes());
  } // method	

  public ChildTopologyNodes GetChildNodes(ChannelReference channelReference)	{
    return InvokeSynchronous(Marshaller.GetChildNodes, channelReference);
  } // method	

  public SiblingTopologyNodes GetSiblingNodes(SiblingFilter filter)	{
    return InvokeSynchronous(Marshaller.GetSiblingNodes, filter);
  } // method	

  public FdtList<DtmInfo> GetDtmInfoList()	{
    return InvokeSynchronous(() => Marshaller.GetDtmInfoList());
  } // method	

  public System.IAsyncResult BeginGetSupportedTypes(DtmInfo dtmInfo, ProgressCallback progress, AsyncCallback callback, object asyncState) {
    // Besides callback and asyncState, this Begin method also forwards a ProgressCallback. The
    // type argument lists only DtmInfo, the one plain value to carry.
    return InvokeBegin<DtmInfo>(Marshaller.BeginGetSupportedTypes, dtmInfo, progress, callback, asyncState);
  } // method  

  public FdtList<TypeInfo> EndGetSupportedTypes(System.IAsyncResult asyncResult){
    return InvokeEnd(Marshaller.EndGetSupportedTypes, asyncResult);
  } // method	

  public FdtList<DeviceIdentInfo> GetDeviceIdentInfo(Guid typeId, BusCategory busCategory)	{
    return InvokeSynchronous(Marshaller.GetDeviceIdentInfo, typeId, busCategory);
  } // method	

  public System.IAsyncResult BeginAddChild(TypeInfo dtmTypeInfo, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) {
    // The type arguments list the carried parameters in order: here the type info, the destination
    // channel and the new predecessor's system tag. The other Begin methods follow the same scheme
    // with their own parameters.
    return InvokeBegin<TypeInfo, ChannelReference, Guid>(Marshaller.BeginAddChild, dtmTypeInfo, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
  } // method  

  public Guid EndAddChild(System.IAsyncResult asyncResult){
    return InvokeEnd(Marshaller.EndAddChild, asyncResult);
  } // method	

  public System.IAsyncResult BeginRepositionChild(Guid dtmSystemTagOfChildtoReposition, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) {
    return InvokeBegin<Guid, Guid>(Marshaller.BeginRepositionChild, dtmSystemTagOfChildtoReposition, dtmSystemTagOfNewPredecessor, callback, asyncState);
  } // method  

  public void EndRepositionChild(System.IAsyncResult asyncResult){
    InvokeEndVoid(Marshaller.EndRepositionChild, asyncResult);
  } // method	

  public System.IAsyncResult BeginRemoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, AsyncCallback callback, object asyncState) {
    return InvokeBegin<Guid, ChannelReference>(Marshaller.BeginRemoveChild, dtmSystemTag, sourceChannel, callback, asyncState);
  } // method  

  public void EndRemoveChild(System.IAsyncResult asyncResult){
    InvokeEndVoid(Marshaller.EndRemoveChild, asyncResult);
  } // method	

  public System.IAsyncResult BeginMoveChild(Guid dtmSystemTag, ChannelReference sourceChannel, ChannelReference destinationChannel, Guid dtmSystemTagOfNewPredecessor, AsyncCallback callback, object asyncState) {
    return InvokeBegin<Guid, ChannelReference, ChannelReference, Guid>(Marshaller.BeginMoveChild, dtmSystemTag, sourceChannel, destinationChannel, dtmSystemTagOfNewPredecessor, callback, asyncState);
  } // method  

  public void EndMoveChild(System.IAsyncResult asyncResult){
    InvokeEndVoid(Marshaller.EndMoveChild, asyncResult);
  } // method	

  public System.IAsyncResult BeginGetDtm(Guid dtmSystemTag, AsyncCallback callback, object asyncState) {
    return InvokeBegin<Guid>(Marshaller.BeginGetDtm, dtmSystemTag, callback, asyncState);
  } // method  

  public IDtmProxy EndGetDtm(System.IAsyncResult asyncResult){
    // The marshaller's result is wrapped in a DtmProxyProxy, so the caller receives an IDtmProxy
    // rather than the raw returned value.
    return new DtmProxyProxy(InvokeEnd(Marshaller.EndGetDtm, asyncResult));
  } // method	
} // class
} // namespace
