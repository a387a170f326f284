/*
 * Turns a task-based command-function core into the Begin/Cancel/End form of ICommandFunction.
 * BeginExecute passes functionId, parameters and progress to Core.ExecuteAsync through
 * TaskToApm.Begin. The returned handle then goes to CancelExecute or EndExecute, and EndExecute
 * yields the FunctionResult.
 */
using System;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.Functions;
using Telsarel.Dtm.Common.TapApm.TapDeviceModel;

namespace Telsarel.Dtm.Common.TapApm.ApmDeviceModelFacade
{
    public class CommandFunctionFacade : Facade<ICommandFunctionAsync>, ICommandFunction
    {
        public CommandFunctionFacade(ICommandFunctionAsync commandFunctionAsync)
            : base(commandFunctionAsync)
        {

        }

        public IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress,
                                         AsyncCallback callback, object asyncState)
        {
            return TaskToApm.Begin<int, FdtList<FunctionArgument>, FunctionResult>(
                Core.ExecuteAsync,
                functionId,
                parameters,
                progress,
                callback,
                asyncState);
        }

        /// <summary>
        /// Cancel and End both work on the handle from BeginExecute; the facade holds no fields, so
        /// all per-call state lives behind that handle.
        /// </summary>
        public void CancelExecute(IAsyncResult asyncResult)
        {
            TaskToApm.Cancel(asyncResult);
        }

        public FunctionResult EndExecute(IAsyncResult asyncResult)
        {
            return TaskToApm.End<FunctionResult>(asyncResult);
        }
    }
}
