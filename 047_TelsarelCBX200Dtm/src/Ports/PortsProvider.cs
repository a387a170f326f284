namespace Telsarel.CBX200.Dtm.Ports
{
    using System;
    using Fdt;
    using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
    using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
    using Cynorix.Dtm.Network;
    using SydaRio.DtmManager.FdtIntegration;

    /// <summary>
    /// Implements the Ports element of the DTM's communication profile
    /// </summary>
    internal class PortsProvider : PortsBase
    {
        private readonly DeviceModelBase _deviceModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="PortsProvider"/> class.
        /// </summary>
        /// <param name="deviceModel">The FDT device model.</param>
        public PortsProvider(DeviceModelBase deviceModel)
            : base(deviceModel.DtmComponent.DtmOperation, DtmOperationExecutionType.Modal)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Gets the port information.
        /// </summary>
        /// <param name="operation">The operation.</param>
        public override void GetPortInfo(ManualDtmOperation<PortInfo> operation)
        {
            // The null check comes first because the result is set on the operation.
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            // Reports exactly one port with a single physical layer and a single data link layer,
            // both with empty GUIDs.
            PortInfo portInfo = new PortInfo(
                new FdtList<Port>(
                    new Port("port_id", "port_label", "port_name", "port_type", false, 0, new FdtList<PhysicalLayer>(new PhysicalLayer(Guid.Empty, "physicalLayer_name")),
                    new FdtList<DataLinkLayer>(new DataLinkLayer(Guid.Empty, "dataLinkLayer_name")))));

            // The result is delivered through the operation, not as a return value.
            operation.SetResult(portInfo);
        }
    }
}
