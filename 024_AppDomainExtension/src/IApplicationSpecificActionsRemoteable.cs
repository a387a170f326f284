/*
 * Describes an action-set contract. Callers read the current list of ApplicationSpecificActionItem
 * entries, subscribe to be told when that set changes, and invoke one action by its integer id,
 * which is wrapped in a ParameterCarrier.
 */
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.FdtProgress;
using Fdt;

namespace  AppDomainExtension
{
    using Cynorix.Dtm.Functions;
    using Cynorix.Dtm.Ui;

    internal interface IApplicationSpecificActionsRemoteable 
    {
        ParameterCarrier<FdtList<ApplicationSpecificActionItem>> ApplicationSpecificActionItemSet { get; }
        event ApplicationSpecificActionHandlerRemoteable ApplicationSpecificActionItemSetChanged;
        
        void InvokeApplicationSpecificAction(ParameterCarrier<int> actionId);
    }
}
