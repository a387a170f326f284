/*
 * A thin subclass of PortsBase that passes the operation controller and execution type to the base
 * constructor and overrides GetPortInfo.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Cynorix.Dtm.Network;
using SydaRio.DtmManager.FdtIntegration;

namespace Telsarel.Dtm.Common.BusinessLogic.Communication
{
    [SuppressMessage("Microsoft.Naming", "CA1724:TypeNamesShouldNotMatchNamespaces", Justification = "Using name of interface.")]
    public class Ports : PortsBase
    {
        /// <summary>
        /// Adds no state of its own; scheduling follows only the arguments handed to the base.
        /// </summary>
        public Ports(IDtmOperationController scheduler, DtmOperationExecutionType operationExecutionType)
            : base(scheduler, operationExecutionType)
        {
        }

        public override void GetPortInfo(ManualDtmOperation<PortInfo> operation)
        {
            throw new NotImplementedException();
        }
    }
}
