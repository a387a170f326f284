/*
 * Marshaller side of standard actions. ActionItemSet is wrapped in a carrier on each read, and
 * InvokeStandardAction forwards the carrier-wrapped id to the real object through the base helper.
 * The real set-changed event reaches remoteable subscribers with the new set wrapped in a carrier.
 */
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace AppDomainExtension
{
    internal partial class StandardActionsMarshaller
    {
        internal StandardActionsMarshaller(Cynorix.Dtm.Ui.IStandardActions realObject)
            : base(realObject)
        {
        }

        public ParameterCarrier<FdtList<StandardActionItem>> ActionItemSet { get { return ParameterCarrierFactory.Create<FdtList<StandardActionItem>>(this.RealObject.ActionItemSet); } }

        private void RaiseStandardActionItemSetChanged(FdtList<StandardActionItem> newActionItemSet)
        {
            if (_standardActionItemSetChangedHandlerRemoteable != null)
            {
                _standardActionItemSetChangedHandlerRemoteable(ParameterCarrierFactory.Create<FdtList<StandardActionItem>>(newActionItemSet));
            }
        }

        public void InvokeStandardAction(ParameterCarrier<StandardActionId> action)
        {
            this.InvokeSynchronousVoid<StandardActionId>(this.RealObject.InvokeStandardAction, action);
        }
    }
}
