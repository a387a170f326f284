/*
 * Adapts a task-based child sub-topology core to the Begin/End pairs of IChildSubTopology. Each
 * Begin method passes the matching Core *Async method and its arguments, with callback and
 * asyncState, to TaskToApm.Begin, and each End method hands the returned IAsyncResult to
 * TaskToApm.End. Adding, removing and repositioning a child each come as a validate pair and a
 * notify pair. The validate pairs read a bool back through End<bool>, while the notify pairs
 * return nothing and use the non-generic End. In every Begin call the type arguments list the Core
 * method's parameter types in order, followed by the result type where one is read back.
 */
using System;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class ChildSubTopologyFacade : Facade<IChildSubTopologyAsync>, IChildSubTopology 
    {
        public ChildSubTopologyFacade(IChildSubTopologyAsync childSubTopologyAsync)
            : base(childSubTopologyAsync)
        {

        }

        public IAsyncResult BeginValidateAddChild(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor, 
                                                  AsyncCallback callback, object asyncState)
        {
            // The trailing Boolean is the type EndValidateAddChild reads back through
            // End<Boolean>; the four types before it follow the order of channelId, typeInfo and
            // the two system tags.
            return TaskToApm.Begin<string, TypeInfo, Guid, Guid, Boolean>(Core.ValidateAddChildAsync, 
                                                                          channelId, 
                                                                          typeInfo, 
                                                                          dtmSystemTag, 
                                                                          dtmSystemTagOfPredecessor, 
                                                                          callback, 
                                                                          asyncState);
        }

        /// <summary>
        /// Expects the handle returned by BeginValidateAddChild; the bool is the core's answer,
        /// read back through TaskToApm.End.
        /// </summary>
        public bool EndValidateAddChild(IAsyncResult asyncResult)
        {
            return TaskToApm.End<Boolean>(asyncResult);
        }

        public IAsyncResult BeginChildAdded(string channelId, TypeInfo typeInfo, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor,
                                            AsyncCallback callback, object asyncState)
        {
            // Takes the same four inputs as the add validation but names no result type, so
            // EndChildAdded uses the non-generic TaskToApm.End.
            return TaskToApm.Begin<string, TypeInfo, Guid, Guid>(Core.ChildAddedAsync,
                                                     channelId,
                                                     typeInfo,
                                                      dtmSystemTag,
                                                    dtmSystemTagOfPredecessor,
                                                     callback,
                                                     asyncState);
        }

        public void EndChildAdded(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        public IAsyncResult BeginValidateRemoveChild(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            // Removal needs only the channel and the child's system tag, with no TypeInfo or
            // predecessor tag; bool is the type EndValidateRemoveChild reads back.
            return TaskToApm.Begin<string, Guid, bool>(Core.ValidateRemoveChildAsync,
                                                       channelId,
                                                       dtmSystemTag,
                                                       callback,
                                                       asyncState);
        }

        public bool EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            return TaskToApm.End<bool>(asyncResult);
        }

        public IAsyncResult BeginChildRemoved(string channelId, Guid dtmSystemTag, AsyncCallback callback, object asyncState)
        {
            // The notify form of removal has no result type, matching the non-generic End in
            // EndChildRemoved.
            return TaskToApm.Begin<string, Guid>(Core.ChildRemovedAsync,
                                                channelId,
                                                dtmSystemTag,
                                                callback,
                                                asyncState);
        }

        public void EndChildRemoved(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        public IAsyncResult BeginValidateRepositionChild(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor,
                                                         AsyncCallback callback, object asyncState)
        {
            // Repositioning takes the system tag and the predecessor's tag but no TypeInfo, unlike
            // adding; Boolean is read back by EndValidateRepositionChild.
            return TaskToApm.Begin<string, Guid, Guid, Boolean>(Core.ValidateRepositionChildAsync,
                                                                 channelId,
                                                                 dtmSystemTag,
                                                                 dtmSystemTagOfPredecessor,
                                                                 callback,
                                                                 asyncState);
        }

        public bool EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            return TaskToApm.End<Boolean>(asyncResult);
        }

        public IAsyncResult BeginChildRepositioned(string channelId, Guid dtmSystemTag, Guid dtmSystemTagOfPredecessor,
                                                   AsyncCallback callback, object asyncState)
        {
            // Uses the same inputs as the reposition validation without a result type, so
            // EndChildRepositioned calls the non-generic End.
            return TaskToApm.Begin<string, Guid, Guid>(Core.ChildRepositionedAsync,
                                                      channelId,
                                                      dtmSystemTag,
                                                      dtmSystemTagOfPredecessor,
                                                      callback,
                                                      asyncState);
        }

        public void EndChildRepositioned(IAsyncResult asyncResult)
        {
            TaskToApm.End(asyncResult);
        }

        public IAsyncResult BeginSetChildrenAddresses(string channelId, FdtList<DeviceAddressInfo> addressList,
                                                      SetDeviceAddressMethod setAddressMode, ProgressCallback progress,
                                                      AsyncCallback callback, object asyncState)
        {
            // Address setting is the only operation here with a progress callback. addressList
            // goes in, and a list of the same element type comes back through
            // EndSetChildrenAddresses. setAddressMode is passed on as given.
            return TaskToApm.Begin<string, FdtList<DeviceAddressInfo>, SetDeviceAddressMethod, FdtList<DeviceAddressInfo>>(
                Core.SetChildrenAddressesAsync,
                channelId,
                addressList,
                setAddressMode,
                progress,
                callback,
                asyncState);
        }

        public FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            // Expects the handle from BeginSetChildrenAddresses and returns the address list the
            // core's task produced.
            return TaskToApm.End<FdtList<DeviceAddressInfo>>(asyncResult);
        }
    }
}
