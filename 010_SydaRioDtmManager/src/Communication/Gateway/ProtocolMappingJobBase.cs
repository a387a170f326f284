/*
 * Base for one request and response mapping job. MapRequests clones the child requests, gives each
 * a new GUID id, records the original id under it, and passes the clones to the subclass for
 * conversion. MapResponses has the subclass convert parent responses, clones them, and puts back
 * the original id on each response whose id is known. Subclasses also report whether more rounds
 * are needed and a percent used to scale progress.
 */
using System;
using System.Collections.Generic;
using Fdt;
using Cynorix.Communication;

namespace SydaRio.DtmManager.Communication.Gateway
{
    public abstract class ProtocolMappingJobBase
    {
        /// <summary>
        /// Maps each generated GUID string to the child request id it replaced; it only grows, one
        /// entry per request per MapRequests call.
        /// </summary>
        private readonly IDictionary<string, string> _transactionIdMappings;

        protected ProtocolMappingJobBase()
        {
            _transactionIdMappings = new Dictionary<string, string>();
        }

        protected abstract FdtList<TransactionRequest> ConvertChildRequestsToParentRequests(FdtList<TransactionRequest> childRequests, Guid communicationReference);
        protected abstract FdtList<TransactionResponse> ConvertParentResponsesToChildResponses(FdtList<TransactionResponse> parentResponses, Guid communicationReference);
        
        public abstract bool NeedMoreTransactions { get; }
        public abstract int PercentTransactionsCreation { get; }

        public FdtList<TransactionRequest> MapRequests(FdtList<TransactionRequest> childRequests, Guid communicationReference)
        {
            var newChildRequests = childRequests.Clone();
            foreach (var transactionRequest in newChildRequests)
            {
                // Working on clones with fresh ids means the caller's request list is never
                // altered and repeated rounds cannot collide on ids.
                var newId = Guid.NewGuid().ToString();
                _transactionIdMappings[newId] = transactionRequest.Id;
                transactionRequest.Id = newId;
            }
            
            return ConvertChildRequestsToParentRequests(newChildRequests, communicationReference);
        }

        public FdtList<TransactionResponse> MapResponses(FdtList<TransactionResponse> parentResponses, Guid communicationReference)
        {
            var newChildResponses = ConvertParentResponsesToChildResponses(parentResponses, communicationReference).Clone();
            
            foreach (var transactionResponse in newChildResponses)
            {
                // Responses whose id was never generated here keep the id the subclass gave them.
                if (_transactionIdMappings.ContainsKey(transactionResponse.Id))
                {
                    transactionResponse.Id = _transactionIdMappings[transactionResponse.Id];
                }
            }

            return newChildResponses;
        }
    }
}
