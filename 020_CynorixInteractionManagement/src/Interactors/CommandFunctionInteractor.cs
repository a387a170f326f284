/*
 * Wraps an ICommandFunction so that running a function follows a begin, cancel, end pattern
 * through an async call interactor. BeginExecute creates that interactor, starts the wrapped call
 * through it and returns it as the IAsyncResult. CancelExecute and EndExecute take that same
 * object back, and EndExecute disposes it after reading the FunctionResult.
 */
using System;
using Cynorix.Communication;
using Cynorix.Dtm;
using Cynorix.Dtm.AccessControl;
using Cynorix.Dtm.Channels;
using Cynorix.Dtm.Comparison;
using Cynorix.Dtm.DataAccess;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.IO;
using Cynorix.Dtm.Network;
using Cynorix.Dtm.ProcessImage;
using Cynorix.Dtm.Reporting;
using Cynorix.Dtm.Ui;
using Cynorix.InteractionManagement.Interactors.MethodInteractors;
using Fdt.Frame;
using Fdt.Frame.Storage;
using Fdt.Frame.Ui;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type ICommandFunction.
    /// </summary>
    internal class CommandFunctionInteractor : Interactor<ICommandFunction>, ICommandFunction
    {
#region ICommandFunction Members

        public IAsyncResult BeginExecute(int functionId, FdtList<FunctionArgument> parameters, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa<int, FdtList<FunctionArgument>>(WrappedObject.BeginExecute, functionId, parameters, progress, callback, asyncState);
            // The caller receives the interactor, not the wrapped object's own IAsyncResult. That
            // is why Cancel and End first resolve it through CheckAsyncResult.
            return interactor;
        }

        public void CancelExecute(IAsyncResult asyncResult)
        {
            CheckAsyncResult(asyncResult).CancelXyz(WrappedObject.CancelExecute);
        }

        public FunctionResult EndExecute(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            FunctionResult result = interactor.EndXyz<FunctionResult>(WrappedObject.EndExecute);
            // Disposal follows EndXyz, so the interactor is released only after the result has
            // been taken from it.
            interactor.Dispose();
            return result;
        }
#endregion
#region Interactor overrides

        protected override void AddEventHandlers()
        {

        }

        protected override void RemoveEventHandlers()
        {

        }
        #endregion
    }
}
