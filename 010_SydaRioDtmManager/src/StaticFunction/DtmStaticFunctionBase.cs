using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using Fdt;
using Cynorix.Dtm.CommonComponent.Contract;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Functions;
using Fdt.Frame.Storage;



namespace SydaRio.DtmManager.StaticFunction {
  /// <summary>
  /// A base class for static functions to be implemented with the convenience DTM API.
  /// </summary>
  public abstract class DtmStaticFunctionBase : IDtmStaticFunction {
    #region Fields

    /// <summary>
    /// Chosen by the subclass and used for every Execute operation; release always runs
    /// sequentially.
    /// </summary>
    private readonly DtmOperationExecutionType _dtmOperationExecutionType;

    /// <summary>
    /// Execute and release operations share this group name in the operation controller.
    /// </summary>
    private const string StaticFunctionGroup = "StaticFunctionGroup";

    private Guid _staticFunctionTag;
    private string _dtmRootPath;
    private IDtmLogger _dtmLogger;
    private IDtmOperationController _dtmOperationController;

    #endregion

    #region (De-)Construction

    /// <summary>
    /// Initialize must be called before BeginExecute or BeginRelease, because the controller is set
    /// there.
    /// </summary>
    protected DtmStaticFunctionBase(DtmOperationExecutionType dtmOperationExecutionType) {
      _dtmOperationExecutionType = dtmOperationExecutionType;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initializes the static function instance.
    /// </summary>
    /// <param name="staticFunctionTag">A unique key for usage of the dataset.</param>
    /// <param name="dtmRootPath">The source path of the static function.</param>
    /// <param name="dtmLogger">The DTM logger.</param>
    /// <param name="dtmOperationController">The operation controller of the DTM.</param>
    public void Initialize(Guid staticFunctionTag, string dtmRootPath,
      IDtmLogger dtmLogger, IDtmOperationController dtmOperationController) {
      if (staticFunctionTag == Guid.Empty) {
        throw new ArgumentException(@"Argument ""staticFunctionTag"" can't be empty Guid.", "staticFunctionTag");
      }

      // Only absolute root paths are accepted, so DtmRootPath can be combined with relative
      // resource paths.
      if (string.IsNullOrEmpty(dtmRootPath) || !Path.IsPathRooted(dtmRootPath)) {
        throw new ArgumentException("Invalid DTM root path.", "dtmRootPath");
      }

      if (dtmLogger == null) {
        throw new ArgumentNullException("dtmLogger");
      }

      if (dtmOperationController == null) {
        throw new ArgumentNullException("dtmOperationController");
      }

      _staticFunctionTag = staticFunctionTag;
      _dtmRootPath = dtmRootPath;
      _dtmLogger = dtmLogger;
      _dtmOperationController = dtmOperationController;
    }

    /// <summary>
    /// Starts the execution of the static function.
    /// </summary>
    /// <param name="functionId">The function id of the function to start. <see cref="StaticFuncDescCreationAttribute"/></param>
    /// <param name="parameters">The parameters which can be supplied to the static function.</param>
    /// <param name="progress">The callback for handling progress feedbacks.</param><param name="callback"></param><param name="asyncState"></param>
    /// <returns>A handle which can be used to receive the result from the static function by calling EndExecute().</returns>
    public IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters,
      ProgressCallback progress, AsyncCallback callback, object asyncState) {
      if (parameters == null) {
        throw new ArgumentNullException("parameters");
      }


      // converting the synchronous execution method that is implemented by the static function 
      // to an asynchronous operation that is controlled by the DTM

      ManualDtmOperation<FunctionResult> dtmOperation =
          new ManualDtmOperation<FunctionResult>("ExecuteStaticFunction",
          (operation, cancelToken) => Execute(operation, cancelToken, functionId,
              parameters, progress), callback, asyncState);
      
      _dtmOperationController.Start(StaticFunctionGroup, dtmOperation, _dtmOperationExecutionType);
      return dtmOperation;

    }

    /// <summary>
    /// Cancels the execution of the specified static function execution operation.
    /// </summary>
    /// <param name="asyncResult">The async result.</param>
    public void CancelExecute(IAsyncResult asyncResult) {
      // Only handles returned by BeginExecute are accepted.
      var operation = asyncResult as ManualDtmOperation<FunctionResult>;
      if (operation == null) {
        throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
      }
      // Cancel is requested only while the operation is running; cancelling a finished operation
      // is a no-op here.
      if (!operation.IsCompleted) {
        operation.Cancel();
      }
    }

    /// <summary>
    /// Returns the result of the operation execution (implementation of <see cref="IDtmStaticFunction.EndExecute"/>).
    /// </summary>
    /// <param name="asyncResult">The async result.</param>
    /// <returns></returns>
    public FunctionResult EndExecute(IAsyncResult asyncResult) {
      var operation = asyncResult as ManualDtmOperation<FunctionResult>;
      if (!(asyncResult is ManualDtmOperation<FunctionResult>)) {
        throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
      }
      // GetResult returns the FunctionResult set by Execute once the operation has finished.
      return operation.GetResult();
    }

    /// <summary>
    /// <see cref="IDtmStaticFunction.BeginRelease"/>
    /// </summary>
    public IAsyncResult BeginRelease(ProgressCallback progress,
                                     AsyncCallback callback, object asyncState) {
      var dtmOperation = new ManualDtmOperation("ExecuteStaticFunction",
                                                    operation => Release(operation, progress), callback, asyncState);
      _dtmOperationController.Start(StaticFunctionGroup, dtmOperation,
                                    DtmOperationExecutionType.SequentialWriteReadOperations);
      return dtmOperation;
    }

    /// <summary>
    /// <see cref="IDtmStaticFunction.EndRelease"/>
    /// </summary>
    public void EndRelease(IAsyncResult asyncResult) {
      var operation = asyncResult as ManualDtmOperation;
      if (!(asyncResult is ManualDtmOperation)) {
        throw new ArgumentException("Could not interpret the asnyc result.", "asyncResult");
      }
      // Blocks until the release operation has finished.
      operation.Wait();
    }

    /// <summary>
    /// Overwrite this method if you need to react upon a possible deadlock, which may happen due to
    /// wrong dependencies of dependent setting types.
    /// </summary>
    /// <param name="diagnosticInformation">Diagnostic information on the deadlock. Could be used for creating a dump report of
    /// the current situation.</param>
    public void PossibleDeadlockDetected(DtmDiagnosticInformation diagnosticInformation) {
      HandlePossibleDeadlock(diagnosticInformation);
    }

    /// <summary>
    /// Gets a unique tag key for this DTM (used for implementing the DTM API).
    /// </summary>
    protected Guid StaticFunctionTag { get { return _staticFunctionTag; } }

    /// <summary>
    /// Provides access to the operation controller of the DTM (for implementing asynchronous operations).
    /// </summary>
    protected IDtmOperationController DtmOperationController { get { return _dtmOperationController; } }

    /// <summary>
    /// Gets the full path to the DTM package (used for accessing package internal resources from within the DTM).
    /// </summary>
    protected string DtmRootPath { get { return _dtmRootPath; } }

    /// <summary>
    /// Gets the DTM logger used for logging stuff. Use instead of tracing.
    /// </summary>
    protected IDtmLogger DtmLogger { get { return _dtmLogger; } }

    /// <summary>
    /// Overwrite this method is you need to clean up resources after execution.
    /// </summary>
    /// <param name="operation">The operation.</param>
    /// <param name="progress">The progress.</param>
    protected virtual void Release(ManualDtmOperation operation, ProgressCallback progress) {
      // The base implementation completes at once; an override must still complete the operation,
      // or EndRelease does not return.
      operation.SetCompleted();
    }

    /// <summary>
    /// Executes the specified static function.
    /// </summary>
    /// <param name="operation">The operation which is started when <see cref="BeginExecute"/> ist called.</param>
    /// <param name="cancellationToken">An object that checks for a cancellation of the operation.</param>
    /// <param name="functionId">The function id of the function to start. <see cref="StaticFuncDescCreationAttribute"/>.</param>
    /// <param name="arguments">The arguments which are supplied to the static function
    ///                         (default argument values are set if supported, otherwise all were reset to their default values).</param>
    /// <param name="progress">The callback for handling progress feedbacks.</param>
    protected abstract void Execute(ManualDtmOperation<FunctionResult> operation, DtmOperationCancellationToken cancellationToken,
      int functionId, FdtList<FunctionArgument> arguments, ProgressCallback progress);

    /// <summary>
    /// Overwrite this method if you need to react upon a possible deadlock, which may happen due to
    /// wrong dependencies of dependent setting types.
    /// </summary>
    /// <param name="diagnosticInformation">Diagnostic information on the deadlock. Could be used for creating a dump report of
    /// the current situation.</param>
    protected virtual void HandlePossibleDeadlock(DtmDiagnosticInformation diagnosticInformation) {
    }

    #endregion
  }
}
