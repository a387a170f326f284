/*
 * Abstract base that exposes a command as a Begin/End pair: BeginExecute hands a lambda wrapping
 * the subclass's ExecuteCommand to the device model's DTM operation controller, marked synchronous
 * on the adapter main thread under the group "CommandFunction", and EndExecute takes the
 * FunctionResult back through DtmOperation<FunctionResult>.End. Exceptions from the subclass are
 * logged and rethrown rather than swallowed. The controller and communication properties are
 * looked up through CoreDeviceModel on every access, so the model passed to the constructor must
 * already hold its components when calls arrive.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.Implementations
{
    [SuppressMessage(
        "StyleCop.CSharp.NamingRules",
        "SA1310:Field names must not contain underscore",
        Justification = "The members are used to be compatible to FDT Interfaces.")]
    public abstract class CoreCommandFunction : ICommandFunction
    {
        /// <summary>
        /// A single static logger is shared by every instance and subclass of this type.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreCommandFunction>.GetLogger();

        protected ICoreDeviceModel CoreDeviceModel { get; set; }

        /// <summary>
        /// Resolved through CoreDeviceModel.DtmComponent on each access, so a null model or
        /// component fails when an operation starts, not at construction.
        /// </summary>
        protected IDtmOperationController DtmOperationController
        {
            get { return CoreDeviceModel.DtmComponent.DtmOperation; }
        }

        /// <summary>
        /// Offered to subclasses for talking to the device; the base class itself never reads it.
        /// </summary>
        protected ICoreDeviceCommunication CoreDeviceCommunication
        {
            get { return CoreDeviceModel.CoreDeviceCommunication; }
        }

        protected CoreCommandFunction(ICoreDeviceModel coreDeviceModel)
        {
            CoreDeviceModel = coreDeviceModel;
        }

        /// <summary>
        /// Subclasses implement the command here; it runs inside the operation built by
        /// BeginExecute with the arguments that lambda captured, and its return value becomes the
        /// operation's result.
        /// </summary>
        protected abstract FunctionResult ExecuteCommand(int functionId, FdtList<FunctionArgument> parameters,
            ProgressCallback progress);


        #region Public Members

        /// <summary>Begins the execute.</summary>
        /// <param name="functionId">The function identifier.</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="callback">The callback.</param>
        /// <param name="asyncState">State of the asynchronous.</param>
        /// <returns>An IAsyncResult.</returns>
        public IAsyncResult BeginExecute(
            int functionId, 
            FdtList<FunctionArgument> parameters, 
            ProgressCallback progress, 
            AsyncCallback callback, 
            object asyncState)
        {
            return DtmOperationController.Execute(
                (context, token) =>
                    {
                        try
                        {
                            return ExecuteCommand(functionId, parameters, progress);
                        }
                        catch (Exception ex)
                        {
                            // The bare throw keeps the original stack trace while still recording
                            // the error.
                            Logger.Error(ex);
                            throw;
                        }
                    }, callback, asyncState,
                    DtmOperationExecutionType.Synchronous,
                    DtmOperationThreadType.AdapterMain,
                    groupName: "CommandFunction",
                    callerName: "BeginExecute");
        }

        /// <summary>Cancels the execute.</summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        public void CancelExecute(IAsyncResult asyncResult)
        {
            DtmOperation.End(asyncResult);
        }

        /// <summary>Ends the execute.</summary>
        /// <param name="asyncResult">The asynchronous result.</param>
        /// <returns>A FunctionResult.</returns>
        public FunctionResult EndExecute(IAsyncResult asyncResult)
        {
            // The type argument must match FunctionResult, the type returned by the lambda in
            // BeginExecute.
            return DtmOperation<FunctionResult>.End(asyncResult);
        }

        #endregion
    }
}
