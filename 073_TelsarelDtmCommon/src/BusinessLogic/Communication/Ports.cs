using System.Diagnostics.CodeAnalysis;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.FdtIntegration;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    /// <summary>
    ///     Implementation of the port service interface..
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification="Using name of interface.")]
    public class Ports : PortsBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="Ports" /> class, setting the operationController to the passed value and assign the
        ///     component.
        /// </summary>
        public Ports(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
            : base(scheduler, operationExecutionType)
        {  }
    }
}
