using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.AsyncResult;
using AppDomainExtension.Carriers.AsyncCallback;
using AppDomainExtension.Carriers.EventHandler;
using AppDomainExtension.Carriers.FdtDataset;
using AppDomainExtension.Carriers.Parameter;
using AppDomainExtension.Carriers.EventArgs;
using AppDomainExtension.Carriers.Stream;
using AppDomainExtension.Carriers.FdtProgress;
using Fdt;
using Cynorix.Datatypes;

namespace  AppDomainExtension
{
    using Cynorix.Dtm.Functions;

    /// <summary>
    /// The cross-domain form of application-specific actions. The item set and its values travel in
    /// carriers, and actions are invoked by integer id.
    /// </summary>
    internal interface IApplicationSpecificActionsRemoteable 
    {
        ParameterCarrier<FdtList<ApplicationSpecificActionItem>> ApplicationSpecificActionItemSet { get; }
        event ApplicationSpecificActionHandlerRemoteable ApplicationSpecificActionItemSetChanged;
        
        void InvokeApplicationSpecificAction(ParameterCarrier<int> actionId);
    }
}
