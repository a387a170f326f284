/*
 * Adapts the DTM message-processing interface to the core device model. BeginProcessMessages keeps
 * only requests that implement ICoreRequestMessage and queues HandleMessages on a short-running
 * thread through the component's DtmOperation. EndProcessMessages then collects the resulting
 * responses from the same IAsyncResult. Errors raised while starting or ending an operation are
 * logged and rethrown unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Fdt.Exceptions;

namespace Telsarel.Core.Implementations
{
    public partial class CoreDtmMessageConnector : IDtmMessageConnector
    {
        private static readonly ICoreLogger Logger = LogManager<CoreDtmMessageConnector>.GetLogger();
        protected readonly ICoreDeviceModel CoreDeviceModel;

        public CoreDtmMessageConnector(ICoreDeviceModel coreDeviceModel)
        {
            CoreDeviceModel = coreDeviceModel;

            // KnownMessageTypes lists the concrete request and response message types this
            // connector exchanges; it is set once here and has no setter.
            List<Type> knownMessageTypes = new List<Type>();
            knownMessageTypes.Add(typeof(DataAccess.Messages.CoreRequestMessage));
            knownMessageTypes.Add(typeof(DataAccess.Messages.CoreResponseMessage));
            KnownMessageTypes = knownMessageTypes;
        }

        public IAsyncResult BeginProcessMessages(IEnumerable<DtmRequestMessage> requestMessages, 
            ProgressCallback<FdtList<DtmResponseMessage>> progressCallback, AsyncCallback callback, object asyncState)
        {
            try
            {
                // Non-core messages are dropped here and get no response. ToList evaluates the
                // filter now, on the caller's thread, so the queued operation works on a fixed
                // snapshot instead of enumerating the caller's sequence later.
                List<ICoreRequestMessage> coreMessages = requestMessages.OfType<ICoreRequestMessage>().ToList();

                return CoreDeviceModel.DtmComponent.DtmOperation.Execute(
                    (c, t) => { return HandleMessages(coreMessages).Cast<DtmResponseMessage>(); }, callback, asyncState, DtmOperationExecutionType.Thread, DtmOperationThreadType.ShortRunningThread, "BeginProcessMessages", "BeginProcessMessages");
            }
            catch (Exception e)
            {
                Logger.Error(e, "BeginProcessMessages");
                throw;
            }
        }

        public void CancelProcessMessages(IAsyncResult asyncResult)
        {
            Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation.Cancel(asyncResult);
        }

        public IEnumerable<DtmResponseMessage> EndProcessMessages(IAsyncResult asyncResult)
        {
            try
            {
                // Returns the value the queued lambda produced, so it must be given the
                // IAsyncResult returned by BeginProcessMessages.
                return Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations.DtmOperation<IEnumerable<DtmResponseMessage>>.End(asyncResult);
            }
            catch (Exception e)
            {
                Logger.Error(e, "EndProcessMessages");
                throw;
            }
        }

        public IEnumerable<Type> KnownMessageTypes { get; }

        /// <summary>
        /// Produces one response per request, in request order, by calling HandleMessage for each
        /// one; an empty input yields an empty list.
        /// </summary>
        protected IEnumerable<ICoreResponseMessage> HandleMessages(IEnumerable<ICoreRequestMessage> requestMessages)
        {
            List<DataAccess.Messages.CoreResponseMessage> responseMessageList = new List<DataAccess.Messages.CoreResponseMessage>();
            foreach (ICoreRequestMessage requestMessage in requestMessages)
            {
                responseMessageList.Add(HandleMessage(requestMessage));
            }

            return responseMessageList;
        }
    }
}
