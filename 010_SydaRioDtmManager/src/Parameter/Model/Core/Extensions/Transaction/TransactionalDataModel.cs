using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Core.Common;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.Transaction.Exceptions;
using SydaRio.DtmManager.Parameter.Model.Core.Extensions.WorkingCopy;

namespace SydaRio.DtmManager.Parameter.Model.Core.Extensions.Transaction
{
    /// <summary>
    /// Implementation of ITransactionalDataModel.
    /// </summary>
    /// <typeparam name="TIdType">The type of id type to be used for type resolution. Types are added to the
    /// IDataModel on Transaction Commit.</typeparam>
    public class TransactionalDataModel<TIdType> : IDataModel, ITransactionalDataModel
    {
        /// <summary>
        /// The bottom frame is the base model. Each open transaction adds a working copy on top,
        /// and all reads and writes go to the top frame.
        /// </summary>
        readonly Stack<IDataModel> _transactionFrames;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:TransactionalDataModel"/> class.
        /// </summary>
        /// <param name="dataModel">The base dataModel the transactions take place on. All transaction
        /// are abstracted from the original dataModel.</param>
        /// <exception cref="ArgumentException">Thrown when <paramref name="dataModel"/> is null.</exception>
        public TransactionalDataModel(IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentException("Argument is null", "dataModel");
            }

            _transactionFrames = new Stack<IDataModel>();
            // The base model is always at the bottom, so the stack is never empty and Peek never
            // fails.
            _transactionFrames.Push(dataModel);
        }

        /// <summary>
        /// Gets the read access.
        /// </summary>
        /// <value>The body of the ReadAccess property.</value>
        public IReadAccess ReadAccess
        {
            get
            {
                // Reads see the innermost open transaction, including changes that are not yet
                // committed.
                return _transactionFrames.Peek().ReadAccess;
            }
        }

        /// <summary>
        /// Gets the write access.
        /// </summary>
        /// <value>The body of the WriteAccess property.</value>
        public IWriteAccess WriteAccess
        {
            get
            {
                return _transactionFrames.Peek().WriteAccess;
            }
        }

        /// <summary>
        /// Returns the number open Transactions.
        /// </summary>
        /// <returns>The numer of open Transactions.</returns>
        public int OpenTransactions()
        {
            // The base frame is not counted. Example: a base model plus two begun transactions
            // gives 3 frames and 2 open transactions.
            return _transactionFrames.Count - 1;
        }

        /// <summary>
        /// Causes a new <see cref="IDataModel"/> to be attached temporarily on top of the underlying original or 
        /// any other transactional IDataModel.
        /// </summary>
        public void BeginTransaction()
        {
            // The new working copy wraps the current top frame, so transactions nest and a commit
            // goes to the next outer frame.
            var transactionFrame = new DataModelWorkingCopy(_transactionFrames.Peek());
            _transactionFrames.Push(transactionFrame);
        }

        /// <summary>
        /// Will finalize the last <see cref="IDataModel"/> begun from <see cref="BeginTransaction()"/>.
        /// </summary>
        /// <exception cref="NoOpenTransactionsException">Thrown attempting to commit a transaction when no transactions have been opened.</exception>
        public void Commit()
        {
            var currentTransactionFrame = _transactionFrames.Peek() as DataModelWorkingCopy;
            // Only working copies count as transactions. If the top is the base model, nothing is
            // open.
            if (currentTransactionFrame == null)
            {
                throw new NoOpenTransactionsException();
            }

            // The changes are committed before the frame is popped. If CommitChanges throws, the
            // transaction stays open.
            currentTransactionFrame.CommitChanges();
            _transactionFrames.Pop();
        }

        /// <summary>
        /// Cancels the <see cref="IDataModel"/> begun from <see cref="BeginTransaction()"/>.
        /// </summary>
        /// <exception cref="NoOpenTransactionsException">Thrown attempting to rollback a transaction when no transactions have been opened.</exception>
        public void Rollback()
        {
            var currentTransactionFrame = _transactionFrames.Peek() as DataModelWorkingCopy;

            if (currentTransactionFrame == null)
            {
                throw new NoOpenTransactionsException();
            }

            // The changes are undone before popping, so the outer frame again sees its own state.
            currentTransactionFrame.UndoChanges();
            _transactionFrames.Pop();
        }
    }
}
