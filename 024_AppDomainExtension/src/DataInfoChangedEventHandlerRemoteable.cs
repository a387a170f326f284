/*
 * Defines a handler signature taking a system tag and a list of IdReference entries for changed
 * data, each wrapped in a ParameterCarrier.
 */
using System;
using System.Runtime.Remoting.Lifetime;
using AppDomainExtension.Carriers.Parameter;
using Fdt;
using Cynorix.Dtm.DataAccess;

namespace  AppDomainExtension
{
    internal delegate void DataInfoChangedEventHandlerRemoteable(ParameterCarrier<Guid> dtmSystemTag, ParameterCarrier<Fdt.FdtList<Fdt.IdReference>> changedAccessbileData);
}
