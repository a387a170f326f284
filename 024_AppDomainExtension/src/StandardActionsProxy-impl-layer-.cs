/*
 * Proxy side of standard actions. ActionItemSet unwraps the marshaller's carrier, and
 * InvokeStandardAction passes the plain id with the marshaller's method to the base helper.
 * RaiseStandardActionItemSetChanged unwraps the marshaller's event argument for local handlers.
 */
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class StandardActionsProxy
    {
        internal StandardActionsProxy(IStandardActionsRemoteable marshaller) : base(marshaller)
        {
        }

        public FdtList<StandardActionItem> ActionItemSet { get { return this.SafeGet<FdtList<StandardActionItem>>(this.Marshaller.ActionItemSet); } }

        public void InvokeStandardAction(StandardActionId action)
        {
            this.InvokeSynchronousVoid<StandardActionId>(this.Marshaller.InvokeStandardAction, action);
        }

        private void RaiseStandardActionItemSetChanged(ParameterCarrier<FdtList<StandardActionItem>> newActionItemSet)
        {
            if (null != _standardActionItemSetChangedHandler)
            {
                _standardActionItemSetChangedHandler(this.SafeGet<FdtList<StandardActionItem>>(newActionItemSet));
            }
        }
    }
}
