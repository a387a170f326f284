/*
 * Wraps an ISubscription object so that starting and ending a subscription each run as Begin/End
 * pairs through an async call interactor from InfrastructureService. Begin creates the interactor
 * with the caller's progress, callback and state, starts the wrapped call through it and returns
 * it as the IAsyncResult. End recovers it with CheckAsyncResult, returns the wrapped response and
 * disposes the interactor.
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
using Fdt;

namespace Cynorix.InteractionManagement.Interactors
{
    /// <summary>
    /// Represents the interactor of type ISubscription.
    /// </summary>
    internal class SubscriptionInteractor : Interactor<ISubscription>, ISubscription
    {
#region ISubscription Members
        public IAsyncResult BeginSubscriptionInitialization(SubscribeRequest request, ProgressCallback progress, SubscriptionCallback subscriptionCallback, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            // The subscription callback is handed only to the wrapped call through BeginXyzPsa,
            // not to the interactor created above, which is given just the progress and completion
            // callbacks.
            interactor.BeginXyzPsa<SubscribeRequest>(WrappedObject.BeginSubscriptionInitialization, request, progress, subscriptionCallback, callback, asyncState);
            return interactor;
        }

        public IAsyncResult BeginSubscriptionTermination(UnsubscribeRequest request, ProgressCallback progress, AsyncCallback callback, object asyncState)
        {
            IAsyncCallInteractor interactor = InfrastructureService.CreateAsyncCallInteractor(this, progress, callback, asyncState);
            interactor.BeginXyzPa<UnsubscribeRequest>(WrappedObject.BeginSubscriptionTermination, request, progress, callback, asyncState);
            return interactor;
        }

        public SubscribeResponse EndSubscriptionInitialization(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            SubscribeResponse result = interactor.EndXyz<SubscribeResponse>(WrappedObject.EndSubscriptionInitialization);
            // The response is held in a local because the interactor is disposed before returning;
            // the same IAsyncResult then refers to a disposed interactor.
            interactor.Dispose();
            return result;
        }

        public UnsubscribeResponse EndSubscriptionTermination(IAsyncResult asyncResult)
        {
            IAsyncCallInteractor interactor = CheckAsyncResult(asyncResult);
            UnsubscribeResponse result = interactor.EndXyz<UnsubscribeResponse>(WrappedObject.EndSubscriptionTermination);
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
