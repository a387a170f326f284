/*
 * Wraps a custom-configuration core's task-returning methods as Begin/End pairs, using tasks
 * themselves as the IAsyncResult handles. ToAsyncResult builds a new task that carries the
 * caller's asyncState, mirrors the core task's outcome and then invokes the callback. The End
 * methods cast the handle back to Task<T> and block on it. DeviceCustomConfigurationFacade and
 * InstanceCustomConfigurationFacade only fix TCore to their own async interface and reuse this
 * logic.
 */
using System;
using System.Threading.Tasks;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.DataAccess;
using Fdt;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public abstract partial class CustomConfigurationFacade<TCore> : Facade<TCore>, ICustomConfiguration 
                                                                            where TCore : ICustomConfigurationAsync
    {
        protected CustomConfigurationFacade(TCore core) : base(core)
        {

        }

        // TaskToApm is not compiled yet (it needs SimpleProgress); the core's tasks are handed out as
        // the async results here, completed with the caller's state.
        public IAsyncResult BeginEnableParameters(FdtList<IdReference> accessibleDataItemIds, AsyncCallback callback, object asyncState)
        {
            // The continuation rethrows any failure or cancellation of the core task and otherwise
            // yields true. That gives a Task<bool> which ToAsyncResult can wrap and
            // EndEnableParameters can cast back; any value of the core task is dropped.
            Task<bool> enabled = Core.EnableParametersAsync(accessibleDataItemIds).ContinueWith(task =>
            {
                task.GetAwaiter().GetResult();
                return true;
            }, TaskScheduler.Default);
            return ToAsyncResult(enabled, callback, asyncState);
        }

        public void EndEnableParameters(IAsyncResult asyncResult)
        {
            ((Task<bool>)asyncResult).GetAwaiter().GetResult();
        }

        public IAsyncResult BeginGetAllDataInfo(AsyncCallback callback, object asyncState)
        {
            return ToAsyncResult(Core.GetAllDataInfoAsync(), callback, asyncState);
        }

        public DataInfo EndGetAllDataInfo(IAsyncResult asyncResult)
        {
            // The handle must come from BeginGetAllDataInfo, or the cast throws
            // InvalidCastException. GetResult waits if the task is still running and throws the
            // first inner exception rather than an AggregateException.
            return ((Task<DataInfo>)asyncResult).GetAwaiter().GetResult();
        }

        private static IAsyncResult ToAsyncResult<TResult>(Task<TResult> task, AsyncCallback callback, object asyncState)
        {
            var completion = new TaskCompletionSource<TResult>(asyncState);
            task.ContinueWith(finished =>
            {
                if (finished.IsFaulted)
                {
                    // Passing InnerExceptions rather than the AggregateException keeps the End
                    // call from rethrowing a nested aggregate.
                    completion.TrySetException(finished.Exception.InnerExceptions);
                }
                else if (finished.IsCanceled)
                {
                    completion.TrySetCanceled();
                }
                else
                {
                    completion.TrySetResult(finished.Result);
                }
                // The callback runs only after the completion task is settled, so calling End
                // inside it returns at once; a null callback is skipped.
                callback?.Invoke(completion.Task);
            }, TaskScheduler.Default);
            return completion.Task;
        }
    }

    public class DeviceCustomConfigurationFacade : CustomConfigurationFacade<IDeviceCustomConfigurationAsync>, IDeviceCustomConfiguration
    {
        public DeviceCustomConfigurationFacade(IDeviceCustomConfigurationAsync deviceCustomConfiguration)
            : base(deviceCustomConfiguration)
        {

        }
    }

    public class InstanceCustomConfigurationFacade : CustomConfigurationFacade<IInstanceCustomConfigurationAsync>, IInstanceCustomConfiguration
    {
        public InstanceCustomConfigurationFacade(IInstanceCustomConfigurationAsync instanceCustomConfiguration)
            : base(instanceCustomConfiguration)
        {

        }
    }
}
