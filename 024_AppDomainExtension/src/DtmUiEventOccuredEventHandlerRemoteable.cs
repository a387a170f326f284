/*
 * Defines a handler signature that receives a list of DtmEventMessage entries wrapped in one
 * ParameterCarrier.
 */
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Dtm;

namespace  AppDomainExtension
{
    internal delegate void DtmUiEventOccuredEventHandlerRemoteable(ParameterCarrier<Fdt.FdtList<Cynorix.Dtm.DtmEventMessage>> eventMessages);
}
