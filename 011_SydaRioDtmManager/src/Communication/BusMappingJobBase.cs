/*
 * Base for a job that turns a fixed set of parameter read and write requests into bus transaction
 * requests and takes the transaction responses back. The constructor rejects null inputs. It keeps
 * them, with the working copy, in protected properties that only the constructor sets. Subclasses
 * decide how many transaction batches to build and report progress. They then process each
 * response list together with the request list it answers.
 */
using System.Collections.ObjectModel;
using Fdt;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

namespace SydaRio.DtmManager.Communication
{
    using System;

    public abstract class BusMappingJobBase
    {
        public abstract bool NeedMoreTransactions { get; }

        public abstract int PercentTransactionsCreation { get; }

        public abstract FdtList<TransactionRequest> CreateTransactionRequests();

        /// <summary>
        /// Takes the responses together with the request list they belong to, so a subclass can
        /// pair each response with its request.
        /// </summary>
        public abstract void MapTransactionResponses(
            FdtList<TransactionResponse> results,
            FdtList<TransactionRequest> requests);

        protected BusMappingJobBase(
            ReadOnlyCollection<ParameterReadRequest> parameterReadRequests,
            ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests,
            IWorkingCopy workingCopy)
        {
            if (parameterReadRequests == null)
            {
                throw new ArgumentNullException("parameterReadRequests");
            }

            if (parameterWriteRequests == null)
            {
                throw new ArgumentNullException("parameterWriteRequests");
            }

            if (workingCopy == null)
            {
                throw new ArgumentNullException("workingCopy");
            }

            ReadRequests = parameterReadRequests;
            WriteRequests = parameterWriteRequests;
            WorkingCopy = workingCopy;
        }

        protected ReadOnlyCollection<ParameterReadRequest> ReadRequests { get; private set; }

        protected ReadOnlyCollection<ParameterWriteRequest> WriteRequests { get; private set; }

        protected IWorkingCopy WorkingCopy { get; private set; }
    }
}
