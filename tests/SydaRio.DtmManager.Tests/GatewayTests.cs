/*
 * Checks that a gateway's protocol mapping forwards a child's request to the parent channel under
 * a transaction ID of its own and gives the child's ID back on the response. PassThrough maps
 * nothing and finishes in one round, GatewayModel installs it on a Modbus model, and ChildChannel
 * completes connect and disconnect at once, so the test only sends one read-holding-registers
 * request through the child interface and compares the IDs seen by the slave, the request and the
 * response.
 */
using System;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.CommonComponent.Contract.DtmOperations;
using Cynorix.Dtm.CommonComponent.Contract.Topology;
using Cynorix.Dtm.CommonComponent.Infrastructure.DtmOperations;
using Fdt;
using SydaRio.DtmManager.Communication.Gateway;
using SydaRio.DtmManager.FdtIntegration;
using Xunit;

namespace SydaRio.DtmManager.Tests
{
    public class GatewayTests
    {
        /// <summary>A gateway that passes its children's Modbus requests on unchanged.</summary>
        private class PassThrough : ProtocolMappingBase
        {
            public override ProtocolMappingJobBase CreateProtocolMappingJob(DeviceModelBase deviceModel) { return new Job(); }

            private class Job : ProtocolMappingJobBase
            {
                /// <summary>
                /// No further rounds are needed: all child requests go out in one batch.
                /// </summary>
                public override bool NeedMoreTransactions { get { return false; } }

                public override int PercentTransactionsCreation { get { return 100; } }

                /// <summary>
                /// Returns the same list in both directions, so the ID remapping the test checks
                /// happens outside these overrides.
                /// </summary>
                protected override FdtList<TransactionRequest> ConvertChildRequestsToParentRequests(FdtList<TransactionRequest> childRequests, Guid communicationReference) { return childRequests; }

                protected override FdtList<TransactionResponse> ConvertParentResponsesToChildResponses(FdtList<TransactionResponse> parentResponses, Guid communicationReference) { return parentResponses; }
            }
        }

        private class GatewayModel : ModbusDeviceModel
        {
            protected override void CreateCommunicationObjects()
            {
                base.CreateCommunicationObjects();
                // The mapping is set after the base call has created the communication objects.
                SetProtocolMapping(new PassThrough());
            }
        }

        private class ChildChannel : GatewayChildCommunication
        {
            public ChildChannel(DeviceModelBase deviceModel) : base(deviceModel, DtmOperationExecutionType.Synchronous) { }

            protected override void Connect(ManualDtmOperation<ConnectResponse> operation, DtmOperationCancellationToken cancellationToken, string channelId, ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback)
            {
                // Completes the connect at once with a fresh communication reference, without
                // involving the parent.
                operation.SetResult(new ConnectResponse { CommunicationReference = Guid.NewGuid() });
            }

            protected override void Disconnect(ManualDtmOperation<DisconnectResponse> operation, string channelId, DisconnectRequest request, ProgressCallback progress)
            {
                operation.SetResult(new DisconnectResponse());
            }
        }

        [Fact]
        public void PassThroughRemapsTransactionIds()
        {
            var slave = new ModbusSlave();
            slave.Registers[3] = 33;
            var gateway = new GatewayModel();
            gateway.Initialize(TestDeviceModel.CreateComponent(new ParentChannel(slave)), Cynorix.Dtm.CommonComponent.Contract.DatasetState.NewInstance, null, null);
            gateway.CommunicationController.StartCommunication(Cynorix.Dtm.ConnectMode.Normal);
            IChildCommunication child = new ChildChannel(gateway);
            // Reads one holding register at address 3, which the slave holds as 33, tagged with
            // the child's ID.
            var request = new ModbusReadHoldingRegistersRequest(3, 1) { Id = "child-1" };

            var responses = child.EndCommunicationRequest(child.BeginCommunicationRequest("channel", new FdtList<TransactionRequest>(request), Guid.NewGuid(), null, null, null));

            // The slave must see a single request under another ID, while the child's request
            // object still carries child-1 afterwards.
            Assert.NotEqual("child-1", slave.RequestIds.Single());
            Assert.Equal("child-1", request.Id);
            var response = (ModbusReadHoldingRegistersResponse)responses.Single();
            // The response carries the child's ID again, along with the register value read
            // through the gateway.
            Assert.Equal("child-1", response.Id);
            Assert.Equal(33, response.RegisterValues[0]);
        }
    }
}
