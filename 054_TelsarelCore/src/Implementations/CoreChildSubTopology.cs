using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Fdt;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt.Exceptions;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    /// <summary>
    ///     Implements ChildSubTopology interface.
    /// </summary>
    /// <seealso cref="IChildSubTopology" />    
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1310:Field names must not contain underscore",
        Justification = "The members are used to be compatible to FDT Interfaces.")]
    public abstract class CoreChildSubTopology : IChildSubTopology
    {
        /// <summary>
        /// One logger is shared by every subclass, so entries from all child topologies carry this
        /// type's name.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreChildSubTopology>.GetLogger();

        protected ICoreDeviceModel CoreDeviceModel { get; set; }

        /// <summary>
        /// Resolved on each access through the device model, so CoreDeviceModel must be set before
        /// any Begin method runs.
        /// </summary>
        protected IDtmOperationController DtmOperationController
        {
            get { return CoreDeviceModel.DtmComponent.DtmOperation; }
        }

        /// <summary>
        /// Holds the children known to this parent. ChildRemoved drops entries by system tag, and
        /// BeginChildRemoved persists the list afterwards through WriteChildDtmListInfo.
        /// </summary>
        public List<CoreChildDtmInfo> ChildList
        {
            get;
            set;
        }


        /// <summary>
        ///     Initializes a new instance of the <see cref="CoreChildSubTopology" /> class.
        /// </summary>
        protected CoreChildSubTopology(ICoreDeviceModel coreDeviceModel)
        {
            CoreDeviceModel = coreDeviceModel;
            // Starts empty so that Find and Remove in ChildRemoved work before any child has been
            // added.
            ChildList = new List<CoreChildDtmInfo>();           
        }

        /// <summary>
        ///     Validates the data sent from processlogic for a new child.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="typeInfo">The type information.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <returns>True if the data for a new child is valid.</returns>
        protected virtual bool ValidateAddChild(
            string channelId, 
            TypeInfo typeInfo,
            Guid dtmSystemTag)
        {
            // By default every new child is accepted; subclasses override this to reject channels
            // or types they cannot host.
            return true;
        }

        /// <summary>
        ///     Called when child DTM is added.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="typeInfo">The type information.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dtmSystemTagOfPredecessor">The DTM system tag of previous element in topology tree.</param>
        protected abstract void ChildAdded(
            string channelId,
            TypeInfo typeInfo,
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor);

        /// <summary>
        ///     Validates the data sent from processlogic for removing of a child.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <returns>True if the data for removing the child is valid.</returns>
        protected virtual bool ValidateRemoveChild(
            string channelId,
            Guid dtmSystemTag)
        {
            // By default any child may be removed.
            return true;
        }
        /// <summary>
        ///     Called when a child is removed.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        protected virtual void ChildRemoved(
            string channelId,
            Guid dtmSystemTag)
        {
            // Find returns null when no entry has the tag, and List.Remove(null) then returns
            // false without throwing, so removing an unknown child leaves the list unchanged.
            ChildList.Remove(ChildList.Find(c => c.SystemTag == dtmSystemTag));
        }

        /// <summary>
        ///     Validates the data sent from processlogic for reposition of a child.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dtmSystemTagOfPredecessor">The DTM system tag of previous element in topology tree.</param>
        /// <returns>True if the data for reposition the child is valid.</returns>
        protected virtual bool ValidateRepositionChild(
            string channelId,
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor)
        {
            // By default repositioning is refused, unlike add and remove; a subclass must override
            // both this and ChildRepositioned to allow reordering.
            return false;
        }

        /// <summary>
        ///     Called whe child is repositioned.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dtmSystemTagOfPredecessor">The DTM system tag of previous element in topology tree.</param>
        protected virtual void ChildRepositioned(
            string channelId,
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor)
        {
        }

        /// <summary>
        ///      Sets the child addresses.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="addressList">The address list.</param>
        /// <param name="setAddressMode">The set address mode.</param>
        /// <param name="progress">The progress.</param>
        /// <returns>List of new addresses.</returns>
        /// <remarks>
        ///     Only for network DTMs.
        /// </remarks>
        protected abstract FdtList<DeviceAddressInfo> SetChildrenAddresses(
           string channelId,
           FdtList<DeviceAddressInfo> addressList,
           SetDeviceAddressMethod setAddressMode,
           ProgressCallback progress);

        #region Public FDT interface Methods

        /// <summary>
        ///     Begins the validate add child.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="typeInfo">The type information.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dtmSystemTagOfPredecessor">The DTM system tag of previous element in topology tree.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The asynchronous state.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginValidateAddChild(
            string channelId, 
            TypeInfo typeInfo, 
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor, 
            AsyncCallback callback,
            object asyncState)
        {
            // Runs synchronously on the adapter main thread, so the validation result is ready
            // before EndValidateAddChild is called.
            return DtmOperationController.Execute( 
                (context, token) =>
                {
                    try
                    {
                        return ValidateAddChild(channelId, typeInfo, dtmSystemTag);
                    }
                    catch (Exception ex)
                    {
                        // The exception is logged here and rethrown so that the frame still gets
                        // it when the matching End method is called.
                        Logger.Error(ex);
                        throw;
                    }                    
                }, callback, asyncState,
                DtmOperationExecutionType.Synchronous,
                DtmOperationThreadType.AdapterMain,
                groupName: "ChildSubTopology",
                callerName: "BeginValidateAddChild");
        }

        /// <summary>
        ///     Ends the validate add child.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>True if the validation was correct.</returns>
        public bool EndValidateAddChild(IAsyncResult asyncResult)
        {
            // The bool type argument must match the delegate's return type, or End cannot recover
            // the result.
            return DtmOperation<bool>.End(asyncResult);
        }

        /// <summary>
        ///     Begins the child added.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="typeInfo">The type information.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dtmSystemTagOfPredecessor">The DTM system tag of predecessor.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The asynchronous state.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginChildAdded(
            string channelId,
            TypeInfo typeInfo,
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor, 
            AsyncCallback callback,
            object asyncState)
        {
            return DtmOperationController.Execute(
                 (context, token) =>
                 {
                     try
                     {
                         // The predecessor tag is passed only here; ValidateAddChild never
                         // receives it, so position checks belong in ChildAdded.
                         ChildAdded(channelId, typeInfo, dtmSystemTag, dtmSystemTagOfPredecessor);
                     }
                     catch (Exception ex)
                     {
                         Logger.Error(ex);
                         throw;
                     }
                 },
                 callback,
                 asyncState,
                DtmOperationExecutionType.Synchronous,
                DtmOperationThreadType.AdapterMain,
                groupName: "ChildSubTopology",
                callerName: "BeginChildAdded");
        }

        /// <summary>
        ///     Ends the child added.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndChildAdded(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        ///     Begins the validate remove child.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The asynchronous state.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginValidateRemoveChild(
            string channelId,
            Guid dtmSystemTag, 
            AsyncCallback callback,
            object asyncState)
        {
            return DtmOperationController.Execute(
                (context, token) =>
                {
                    try
                    {
                        return ValidateRemoveChild(channelId, dtmSystemTag);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        throw;
                    }                    
                }, callback, asyncState,
                DtmOperationExecutionType.Synchronous,
                DtmOperationThreadType.AdapterMain,
                groupName: "ChildSubTopology",
                callerName: "BeginValidateRemoveChild");
        }

        /// <summary>
        ///     Ends the validate remove child.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>True if the validation was correct.</returns>
        public bool EndValidateRemoveChild(IAsyncResult asyncResult)
        {
            return DtmOperation<bool>.End(asyncResult);
        }

        /// <summary>
        ///     Begins the child removed.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The asynchronous state.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginChildRemoved(
            string channelId,
            Guid dtmSystemTag,
            AsyncCallback callback,
            object asyncState)
        {
            return DtmOperationController.Execute(
                 (context, token) =>
                 {
                     try
                     {
                         ChildRemoved(channelId, dtmSystemTag);
                         // Persists the child list only after ChildRemoved has changed it. Wait
                         // blocks the adapter main thread until the write ends, and a failed write
                         // reaches the catch below and fails the whole operation.
                         CoreDeviceModel.InstanceDataSource.WriteChildDtmListInfo().Wait();
                     }
                     catch (Exception ex)
                     {
                         Logger.Error(ex);
                         throw;
                     }                     
                 },
                callback,
                asyncState,
               DtmOperationExecutionType.Synchronous,
               DtmOperationThreadType.AdapterMain,
               groupName: "ChildSubTopology",
               callerName: "BeginChildRemoved");
        }

        /// <summary>
        ///     Ends the child removed.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndChildRemoved(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        ///     Begins the validate reposition child.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dtmSystemTagOfPredecessor">The DTM system tag of predecessor.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The asynchronous state.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginValidateRepositionChild(
            string channelId, 
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor,
            AsyncCallback callback,
            object asyncState)
        {
            return DtmOperationController.Execute(
                 (context, token) =>
                 {
                     try
                     {
                         return ValidateRepositionChild(channelId, dtmSystemTag, dtmSystemTagOfPredecessor);
                     }
                     catch (Exception ex)
                     {
                         Logger.Error(ex);
                         throw;
                     }
                 },
                callback, asyncState,
                DtmOperationExecutionType.Synchronous,
                DtmOperationThreadType.AdapterMain,
                groupName: "ChildSubTopology",
                callerName: "BeginValidateRepositionChild");
        }

        /// <summary>
        ///     Ends the validate reposition child.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>True if the validation was correct.</returns>
        public bool EndValidateRepositionChild(IAsyncResult asyncResult)
        {
            return DtmOperation<bool>.End(asyncResult);
        }

        /// <summary>
        ///     Begins the child repositioned.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="dtmSystemTag">The DTM system tag.</param>
        /// <param name="dtmSystemTagOfPredecessor">The DTM system tag of predecessor.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The asynchronous state.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginChildRepositioned(
            string channelId, 
            Guid dtmSystemTag,
            Guid dtmSystemTagOfPredecessor, 
            AsyncCallback callback,
            object asyncState)
        {
            return DtmOperationController.Execute(
                 (context, token) =>
                 {
                     try 
                     {
                        // The default ChildRepositioned does nothing, so ChildList order does not
                        // follow repositioning unless a subclass updates it.
                        ChildRepositioned(channelId, dtmSystemTag, dtmSystemTagOfPredecessor);
                     }
                     catch (Exception ex)
                     {
                         Logger.Error(ex);
                         throw;
                     }
                 }, callback, asyncState,
                DtmOperationExecutionType.Synchronous,
                DtmOperationThreadType.AdapterMain,
                groupName: "ChildSubTopology",
                callerName: "BeginChildRepositioned");
        }

        /// <summary>
        ///     Ends the child repositioned.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void EndChildRepositioned(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>
        ///     Begins the set children addresses.
        /// </summary>
        /// <param name="channelId">The channel identifier.</param>
        /// <param name="addressList">The address list.</param>
        /// <param name="setAddressMode">The set address mode.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">The asynchronous state.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginSetChildrenAddresses(
            string channelId, 
            FdtList<DeviceAddressInfo> addressList,
            SetDeviceAddressMethod setAddressMode, 
            ProgressCallback progress,
            AsyncCallback callback, 
            object asyncState)
        {
            return DtmOperationController.Execute(
                 (context, token) =>
                 {
                     try
                     {
                         // The returned list becomes the result fetched by
                         // EndSetChildrenAddresses.
                         var list = SetChildrenAddresses(channelId, addressList, setAddressMode, progress);
                         CoreDeviceModel.InstanceDataSource.WriteChildDtmListInfo().Wait();
                         return list;
                     }
                     catch (Exception ex)
                     {
                         // On failure the child list is written before the exception is rethrown,
                         // so changes made before the error are still stored. If this write itself
                         // throws, that exception replaces the original one and the Logger.Error
                         // call below is skipped.
                         CoreDeviceModel.InstanceDataSource.WriteChildDtmListInfo().Wait();
                         Logger.Error(ex);
                         throw;
                     }
                 },
                callback,
                asyncState,
               DtmOperationExecutionType.Synchronous,
               DtmOperationThreadType.AdapterMain,
               groupName: "ChildSubTopology",
               callerName: "BeginSetChildrenAddresses");
        }

        /// <summary>
        ///     Ends the set children addresses.
        /// </summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns> List of new addresses.</returns>
        public FdtList<DeviceAddressInfo> EndSetChildrenAddresses(IAsyncResult asyncResult)
        {
            // The type argument must match the FdtList returned by the delegate.
            return DtmOperation<FdtList<DeviceAddressInfo>>.End(asyncResult);
        }

        #endregion
    }
}
