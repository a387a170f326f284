/*
 * Abstract base for a job that turns parameter read and write requests into bus transactions
 * against a working copy. The constructor rejects a null for any of its three inputs with
 * ArgumentNullException. It keeps them in properties that only subclasses can read and only this
 * class can set. Subclasses supply the abstract members: a flag and a percentage they report, a
 * method that builds a list of transaction requests, and one that takes a list of responses back
 * together with the request list.
 */
namespace SydaRio.DtmManager.Communication
{
    using System;
    using System.Collections.ObjectModel;

    using Fdt;
    using Cynorix.Communication;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;

    public abstract class BusMappingJobBase
    {
        public abstract bool NeedMoreTransactions { get; }

        public abstract int PercentTransactionsCreation { get; }

        public abstract FdtList<TransactionRequest> CreateTransactionRequests();

        public abstract void MapTransactionResponses(FdtList<TransactionResponse> results, FdtList<TransactionRequest> requests);

        protected BusMappingJobBase(ReadOnlyCollection<ParameterReadRequest> parameterReadRequests, ReadOnlyCollection<ParameterWriteRequest> parameterWriteRequests, IWorkingCopy workingCopy)
        {
            if(parameterReadRequests == null)
                throw new ArgumentNullException("parameterReadRequests");
            if(parameterWriteRequests == null)
                throw new ArgumentNullException("parameterWriteRequests");
            if(workingCopy == null)
                throw new ArgumentNullException("workingCopy");

            ReadRequests = parameterReadRequests;
            WriteRequests = parameterWriteRequests;
            WorkingCopy = workingCopy;
        }

        protected ReadOnlyCollection<ParameterReadRequest> ReadRequests { get; private set; }

        protected ReadOnlyCollection<ParameterWriteRequest> WriteRequests { get; private set; }

        protected IWorkingCopy WorkingCopy { get; private set; }
    }
}
