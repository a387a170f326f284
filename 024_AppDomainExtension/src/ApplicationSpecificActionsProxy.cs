using System; 

using System.Runtime.Remoting; 

using Fdt; 
using Cynorix.Dtm; 
using Cynorix.Dtm.Ui; 
using Cynorix.Dtm.Functions; 

using AppDomainExtension.Proxy;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.FdtProgress;
using AppDomainExtension.Marshaller;

namespace AppDomainExtension
{
    internal class ApplicationSpecificActionsProxy : ProxyBase<IApplicationSpecificActionsRemoteable>, IApplicationSpecificActions
    {
        #region IApplicationSpecificActions Members
        /// <summary>
        /// Local subscribers. Null means none, and it is the test that decides when to subscribe to
        /// or unsubscribe from the marshaller.
        /// </summary>
        private ApplicationSpecificActionHandler _applicationSpecificActionHandler = null;
        public event ApplicationSpecificActionHandler ApplicationSpecificActionItemSetChanged
        {
            add
            {
                // Only the first local handler creates the cross-boundary subscription, so each
                // proxy registers at most one relay with the marshaller.
                if (_applicationSpecificActionHandler == null)
                {
                    Marshaller.ApplicationSpecificActionItemSetChanged += new ApplicationSpecificActionHandlerRemoteable(RaiseApplicationSpecificActionItemSetChanged);
                }
                _applicationSpecificActionHandler += value;
            }
            remove
            {
                _applicationSpecificActionHandler -= value;
                // Delegate equality lets this fresh relay delegate match and remove the one added
                // on first subscription.
                if (_applicationSpecificActionHandler == null)
                {
                    Marshaller.ApplicationSpecificActionItemSetChanged -= new ApplicationSpecificActionHandlerRemoteable(RaiseApplicationSpecificActionItemSetChanged);
                }
            }
        }

        internal ApplicationSpecificActionsProxy(IApplicationSpecificActionsRemoteable marshaller)
            : base(marshaller)	{}

        #region Properties
        public FdtList<ApplicationSpecificActionItem> ApplicationSpecificActionItemSet 
		{ 
			get 
			{ 
                // The marshaller returns a carrier, and SafeGet turns it back into the list.
                return SafeGet<FdtList<ApplicationSpecificActionItem>>(Marshaller.ApplicationSpecificActionItemSet);
			} 
		} 
        #endregion Properties

        #region Events
        private void RaiseApplicationSpecificActionItemSetChanged(ParameterCarrier<FdtList<ApplicationSpecificActionItem>> newActionItemSet)
        {
            // The carrier is unwrapped for each raise, and the raise is skipped entirely when no
            // local handler remains.
            if (_applicationSpecificActionHandler != null)
            {
                _applicationSpecificActionHandler(SafeGet<FdtList<ApplicationSpecificActionItem>>(newActionItemSet));
            }
        }
        #endregion Events
        #region Methods
		public void InvokeApplicationSpecificAction(System.Int32 actionId)
		{
			// The base helper handles the int argument and the synchronous call through the
			// marshaller.
			InvokeSynchronousVoid(Marshaller.InvokeApplicationSpecificAction, actionId);
		}
        #endregion Methods	
        #endregion IApplicationSpecificActions Members
    }
}
