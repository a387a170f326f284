/*
 * Exposes an IApplicationSpecificActions object across the remoting boundary. Values returned from
 * it leave wrapped in ParameterCarrier objects, and incoming carriers go through base class
 * helpers before they reach the real object. The item-set-changed event is relayed by one handler
 * on the real object, which fans out to the remote subscribers held in a private delegate.
 * Attaching to or detaching from the real object follows the first and last remote subscription.
 */
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Marshaller;

using Fdt;
using Cynorix.Dtm;
using Cynorix.Dtm.Ui;
using Cynorix.Dtm.Functions;


namespace AppDomainExtension
{
    internal class ApplicationSpecificActionsMarshaller : MarshallerBase<IApplicationSpecificActions>, IApplicationSpecificActionsRemoteable
    {
        #region IApplicationSpecificActions Members

        /// <summary>
        /// Multicast list of remote subscribers. Null means nobody is subscribed, and it is the
        /// test that decides when to hook or unhook the real object.
        /// </summary>
        private ApplicationSpecificActionHandlerRemoteable _applicationSpecificActionHandlerRemoteable = null;
        public event ApplicationSpecificActionHandlerRemoteable ApplicationSpecificActionItemSetChanged
        {
            add
            {
                // Only the first subscriber hooks the real object, so the real object holds at
                // most one relay handler from this marshaller, however many remote handlers are
                // added.
                if (_applicationSpecificActionHandlerRemoteable == null)
                {
                    RealObject.ApplicationSpecificActionItemSetChanged += new ApplicationSpecificActionHandler(RaiseApplicationSpecificActionItemSetChanged);
                }
                _applicationSpecificActionHandlerRemoteable += value;
            }
            remove
            {
                _applicationSpecificActionHandlerRemoteable -= value;
                // A fresh delegate over the same target and method compares equal to the one added
                // earlier, so this removes the relay once the last remote handler is gone.
                if (_applicationSpecificActionHandlerRemoteable == null)
                {
                    RealObject.ApplicationSpecificActionItemSetChanged -= new ApplicationSpecificActionHandler(RaiseApplicationSpecificActionItemSetChanged);
                }
            }
        }

        internal ApplicationSpecificActionsMarshaller(IApplicationSpecificActions realObject)
            :base(realObject) {}

        #region Properties
        public ParameterCarrier<FdtList<ApplicationSpecificActionItem>> ApplicationSpecificActionItemSet
        {
            get 
            {
                return ParameterCarrierFactory.Create<FdtList<ApplicationSpecificActionItem>>(RealObject.ApplicationSpecificActionItemSet);
            }
        }
        #endregion Properties

        #region Events
        void RaiseApplicationSpecificActionItemSetChanged(FdtList<ApplicationSpecificActionItem> newActionItemSet)
        {
            // With no subscribers the call is skipped. Otherwise the new set is wrapped once and
            // the same carrier goes to every remote handler.
            if (_applicationSpecificActionHandlerRemoteable != null)
            {
                _applicationSpecificActionHandlerRemoteable(ParameterCarrierFactory.Create<FdtList<ApplicationSpecificActionItem>>(newActionItemSet));
            }
        }
        #endregion Events
        #region Methods
		public void InvokeApplicationSpecificAction(ParameterCarrier<int> actionId)
		{
			// Unwrapping the carrier and making the call are left to the base helper.
			InvokeSynchronousVoid(RealObject.InvokeApplicationSpecificAction, actionId);
		}
        #endregion Methods	
        #endregion IApplicationSpecificActions Members
	}
}
