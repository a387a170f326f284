/*
 * Runs numbered device commands as asynchronous operations in the Begin/Cancel/End pattern and
 * reports their start and end to the device's audit trail. BeginExecute wraps the subclass's
 * ExecuteCommand in a ManualDtmOperation, records it under its function id, sends a start
 * notification and hands it to the DTM component's operation runner. EndExecute fetches the
 * result, maps the outcome to Completed, Canceled or Error for the end notification, rethrows any
 * failure and always drops the tracking entry. A locked dictionary from function id to running
 * async results is the only shared state, and it lets EndExecute recover the id from the async
 * result alone.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Fdt.Frame.AuditTrail;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.ParameterExposure.AuditTrail;

namespace SydaRio.DtmManager.FdtIntegration
{
    public abstract class CommandFunctionBase : ICommandFunction
    {
        private const string CommandFunctionGroup = "CommandFunction";
        private const string OperationNamePrefix = "ExecuteCommand:";
        /// <summary>
        /// Returned when an async result is not tracked; every audit notification checks for it and
        /// is skipped for this id.
        /// </summary>
        private const int NonUiFunctionId = -1;
        private readonly DeviceModelBase _deviceModel;
        private readonly DtmOperationExecutionType _operationExecutionType;
        private readonly object _executingFunctionsLock = new object();
        /// <summary>
        /// One list per function id, because the same id can be started again before an earlier run
        /// is ended; empty lists are removed, so every stored list holds at least one result.
        /// </summary>
        private readonly Dictionary<int, List<IAsyncResult>> _executingFunctions;

        protected CommandFunctionBase(DeviceModelBase deviceModel, DtmOperationExecutionType operationExecutionType)
        {
            if (deviceModel == null)
                throw new ArgumentNullException("deviceModel");
            _deviceModel = deviceModel;
            _operationExecutionType = operationExecutionType;
            _executingFunctions = new Dictionary<int, List<IAsyncResult>>();
        }

        protected DeviceModelBase DeviceModel
        {
            get { return _deviceModel; }
        }

        public IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            // The operation name is the prefix plus the id in invariant culture, e.g. id 12 gives
            // "ExecuteCommand:12"; the lambda forwards the runner's operation and cancellation
            // token together with the captured call arguments.
            var operation = new ManualDtmOperation<FunctionResult>(OperationNamePrefix + functionId.ToString(System.Globalization.CultureInfo.InvariantCulture),
                                                                   (o, t) => ExecuteCommand(o, t, functionId, parameters, progress),
                                                                   callback, asyncState);
            // Registered before Start, so an EndExecute reached from the callback of a
            // fast-finishing operation can still find its id.
            AddExecutingFunction(functionId, operation);
            SendStartFunctionNotification(functionId);
            // Runs in the shared "CommandFunction" group with the execution type fixed at
            // construction; the returned operation doubles as the IAsyncResult the caller passes
            // back.
            _deviceModel.DtmComponent.DtmOperation.Start(CommandFunctionGroup, operation, _operationExecutionType);
            return operation;
        }

        public void CancelExecute(IAsyncResult asyncResult)
        {
            // Only operations created by BeginExecute are accepted; the tracking entry stays until
            // EndExecute, which reports the Canceled outcome.
            var operation = asyncResult as ManualDtmOperation<FunctionResult>;
            if (operation == null)
                throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");

            operation.Cancel();
        }

        public FunctionResult EndExecute(IAsyncResult asyncResult)
        {
            // The id must be read before the finally block removes the entry; an untracked result
            // yields -1, which suppresses all end notifications.
            var functionId = GetExecutingFunctionId(asyncResult);
            try
            {
                var operation = asyncResult as ManualDtmOperation<FunctionResult>;
                if (operation == null)
                    throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
                // Any exception thrown by GetResult is sorted by the catch blocks below into a
                // Canceled or an Error notification.
                var result = operation.GetResult();
                SendEndFunctionNotification(functionId, FunctionExecutionResultState.Completed);
                return result;
            }
            catch (FdtOperationCancelledException)
            {
                SendEndFunctionNotification(functionId, FunctionExecutionResultState.Canceled);
                // Rethrown unchanged, so the caller sees the cancellation after the audit trail
                // has recorded it.
                throw;
            }
            catch (Exception ex)
            {
                // Only the exception message reaches the audit trail, as FailureInfo.
                SendFailedEndFunctionNotification(functionId, ex.Message);
                throw;
            }
            finally
            {
                // Runs on success and on every failure, so a finished operation never stays in the
                // dictionary.
                RemoveExecutingFunction(asyncResult);
            }
        }

        #region Abstract/Private

        /// <summary>
        /// Subclass work for one command, invoked through the lambda built in BeginExecute when the
        /// runner starts the operation; the token carries cancellation requests made through
        /// CancelExecute.
        /// </summary>
        protected abstract void ExecuteCommand(ManualDtmOperation<FunctionResult> operation,
                                               DtmOperationCancellationToken token,
                                               int functionId,
                                               FdtList<FunctionArgument> parameters,
                                               ProgressCallback progress);

        private void AddExecutingFunction(int functionId, IAsyncResult asyncResult)
        {
            lock (_executingFunctionsLock)
            {
                // Appends to the existing list for a repeated id instead of replacing it, so
                // concurrent runs of one function are all tracked.
                if(_executingFunctions.ContainsKey(functionId))
                    _executingFunctions[functionId].Add(asyncResult);
                else
                {
                    var results = new List<IAsyncResult> {asyncResult};
                    _executingFunctions.Add(functionId, results);
                }
            }
        }

        private void RemoveExecutingFunction(IAsyncResult asyncResult)
        {
            lock (_executingFunctionsLock)
            {
                // Linear scan over every id, since only the async result is known here.
                foreach(var functionResults in _executingFunctions)
                {
                    if(functionResults.Value.Contains(asyncResult))
                    {
                        functionResults.Value.Remove(asyncResult);

                        if(functionResults.Value.Count == 0)
                        {
                            // Breaking right after removing the key keeps the enumeration from
                            // continuing over a modified dictionary; each result sits in one list
                            // only, as BeginExecute adds it once.
                            _executingFunctions.Remove(functionResults.Key);
                            break;
                        }
                    }
                }
            }
        }

        private int GetExecutingFunctionId(IAsyncResult asyncResult)
        {
            lock (_executingFunctionsLock)
            {
                foreach (var functionResults in _executingFunctions)
                {
                    // First list holding the result wins; with one entry per BeginExecute that is
                    // the only match.
                    if (functionResults.Value.Contains(asyncResult))
                        return functionResults.Key;
                }
            }

            return NonUiFunctionId;
        }

        #region Audit Trail

        private void SendEndFunctionNotification(int functionId, FunctionExecutionResultState executionResult)
        {
            // A notification needs audit-trail support, a tracked id, and both an audit-trail
            // entry and an executable function for that id; if either lookup is null nothing is
            // sent.
            if(_deviceModel.IsSupportedAuditTrail() && functionId != NonUiFunctionId)
            {
                var auditTrailFunction = _deviceModel.GetAuditTrailFunction(functionId);
                var executableFunction = _deviceModel.GetExecutableFunction(functionId);
                if (auditTrailFunction != null && executableFunction != null)
                {
                    // The label names the function, the descriptor travels as a constant text, and
                    // the online flag comes from the audit-trail entry.
                    var sender = new FunctionEndAuditTrailSender(executableFunction.Label,
                                                                 executionResult,
                                                                 _deviceModel.DtmComponent,
                                                                 _deviceModel.ResourceProvider,
                                                                 C(executableFunction.Descriptor),
                                                                 auditTrailFunction.IsOnlineNotification);
                    sender.SendAuditTrailNotification();
                }
            }
        }

        private void SendFailedEndFunctionNotification(int functionId, string errorMessage)
        {
            if (_deviceModel.IsSupportedAuditTrail() && functionId != NonUiFunctionId)
            {
                var auditTrailFunction = _deviceModel.GetAuditTrailFunction(functionId);
                var executableFunction = _deviceModel.GetExecutableFunction(functionId);
                if (auditTrailFunction != null && executableFunction != null)
                {
                    // Same checks as the normal end notification, but the state is always Error
                    // and the exception message is attached.
                    var sender = new FunctionEndAuditTrailSender(executableFunction.Label,
                                                                 FunctionExecutionResultState.Error,
                                                                 _deviceModel.DtmComponent,
                                                                 _deviceModel.ResourceProvider, 
                                                                 C(executableFunction.Descriptor),
                                                                 auditTrailFunction.IsOnlineNotification)
                                      {
                                          FailureInfo = errorMessage
                                      };
                    sender.SendAuditTrailNotification();
                }
            }
        }

        private void SendStartFunctionNotification(int functionId)
        {
            if (_deviceModel.IsSupportedAuditTrail() && functionId != NonUiFunctionId)
            {
                var auditTrailFunction = _deviceModel.GetAuditTrailFunction(functionId);
                var executableFunction = _deviceModel.GetExecutableFunction(functionId);
                if (auditTrailFunction != null && executableFunction != null)
                {
                    // Sent before the operation is started, so the start entry precedes any end
                    // entry for the same run.
                    var sender = new FunctionStartAuditTrailSender(executableFunction.Label,
                                                                   _deviceModel.DtmComponent, 
                                                                   _deviceModel.ResourceProvider,
                                                                   C(executableFunction.Descriptor),
                                                                   auditTrailFunction.IsOnlineNotification);
                    sender.SendAuditTrailNotification();
                }
            }
        }
        #endregion
        #endregion

        #region Resources
        /// <summary>
        /// Wraps the text as a constant token, so the descriptor is carried as-is rather than as a
        /// module and token pair.
        /// </summary>
        private ResourceToken C(string constant)
        {
            return new ResourceToken(constant);
        }

        /// <summary>
        /// Builds a module and token pair in DefaultModule.
        /// </summary>
        private ResourceToken T(string token)
        {
            return new ResourceToken(ResourceToken.DefaultModule, token);
        }

        /// <summary>
        /// Builds a module and token pair in the given module.
        /// </summary>
        private ResourceToken T(string module, string token)
        {
            return new ResourceToken(module, token);
        }
        #endregion
    }
}
