using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Dtm.Functions;

namespace  AppDomainExtension
{
    /// <summary>
    /// Carries the whole replacement set of action items, not just the differences.
    /// </summary>
    internal delegate void ApplicationSpecificActionHandlerRemoteable(ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.Ui.ApplicationSpecificActionItem>> newActionItemSet);
}
