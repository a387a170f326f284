using System;
using AppDomainExtension.Carriers.Parameter;

namespace AppDomainExtension
{
    /// <summary>
    /// Carries no arguments; only the notification crosses the domain.
    /// </summary>
    internal delegate void TransactionClosedEventHandlerRemoteable();
}
