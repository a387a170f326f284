/*
 * Tests communication adapters. The first test performs an SDO upload through
 * ModbusCanOpenInterconnectionAsync over a fake Modbus connection that answers busy once and then
 * echoes the request followed by data. The second test sends a read-holding-registers request
 * through ModbusToCbxTransformer as a hex RTU frame, decodes the reply back into Modbus, and
 * checks that a failed transaction in a batch still keeps its Id.
 */
using System;
using System.Linq;
using System.Threading;
using Cynorix.Communication.Modbus;
using Fdt;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Datatypes.Cbx.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.Stack;
using Telsarel.Dtm.Common.BusinessLogic.Communication;
using Telsarel.Dtm.Common.BusinessLogic.Communication.CbxAdapters;
using Xunit;

namespace Telsarel.Dtm.Common.Tests
{
    public class CommunicationJobsTests
    {
        [Fact]
        public void SdoUploadIsTunnelledThroughModbusMei13AndRetriedWhileTheGatewayIsBusy()
        {
            // Counts the calls: call 0 gets Modbus exception 6 (server device busy), and every
            // later call gets the echoed data.
            var answers = 0;
            var connection = new FakeModbusConnection(request =>
            {
                var mei = (ModbusEncapsulatedInterfaceTransportRequest)request;
                // First busy (exception 6), then the echoed request followed by the SDO data.
                return answers++ == 0
                    ? (ModbusTransactionResponse)new ModbusExceptionResponse(Guid.Empty, ModbusServiceEnum.EncapsulatedInterfaceTransport, 6)
                    : new ModbusEncapsulatedInterfaceTransportResponse(Guid.Empty, mei.MeiType, mei.MeiData.Concat(new byte[] { 0xAA, 0xBB }).ToArray());
            });
            var reference = Guid.NewGuid();

            var response = ModbusCanOpenInterconnectionAsync.PerformSdoCommunicationAsync(
                connection, CanOpenDefinitions.CanOpenType.SdoUpload, new CanOpenSdoUploadRequest(0x2000, 1, 2) { Id = "t1" }, reference, 5, CancellationToken.None).Result;

            // Two requests means one busy answer plus one resend, and both were tunnelled with MEI
            // type 0x0D.
            Assert.Equal(2, connection.Requests.Count);
            Assert.All(connection.Requests, r => Assert.Equal(0x0D, ((ModbusEncapsulatedInterfaceTransportRequest)r).MeiType));
            var upload = Assert.IsType<CanOpenSdoUploadResponse>(response);
            // The fake appended AA BB after the echoed request bytes, and only those two bytes
            // come back, so the echoed prefix is removed.
            Assert.Equal(new byte[] { 0xAA, 0xBB }, upload.SdoData);
            // Both the request Id and the communication reference carry over to the response.
            Assert.Equal("t1", upload.Id);
            Assert.Equal(reference, upload.CommunicationReference);
        }

        [Fact]
        public void ModbusRegisterReadBecomesACbxTransactionAndBack()
        {
            var transformer = new ModbusToCbxTransformer("CBX", new ModbusByteStreamConverter());
            var request = new ModbusReadHoldingRegistersRequest(0x10, 2) { Id = "r1" };

            // Single shows that this Modbus request becomes exactly one CBX transaction.
            var cbxRequest = (CbxTransactionRequest)transformer.TransformCommunicationRequest(new FdtList<Cynorix.Communication.TransactionRequest>(request)).Single();
            // RTU reply of slave 1: function 3, 4 bytes, registers 0x1234 and 0x0001, CRC.
            var reply = new byte[] { 0x01, 0x03, 0x04, 0x12, 0x34, 0x00, 0x01 };
            // The CRC of the seven bytes is appended to form a complete RTU frame.
            var crc = Modbus.Utility.ModbusUtility.CalculateCrc(reply);
            // BitConverter gives "01-03-..."; removing the dashes gives the continuous uppercase
            // hex that CBX Data holds.
            var cbxResponse = new CbxTransactionResponse { Id = "r1", Data = BitConverter.ToString(reply.Concat(crc).ToArray()).Replace("-", string.Empty) };
            var modbusResponse = (ModbusReadHoldingRegistersResponse)transformer.TransformCommunicationResponse(new FdtList<Cynorix.Communication.TransactionResponse>(cbxResponse)).Single();

            Assert.Equal("r1", cbxRequest.Id);
            // 01 is the slave address, 03 the function, 0010 the start register, 0002 the count
            // and C5CE the CRC.
            Assert.Equal("010300100002C5CE", cbxRequest.Data);
            // 9 bytes = address 1 + function 1 + byte count 1 + two registers 4 + CRC 2.
            Assert.Equal(9u, cbxRequest.ResponseLength);
            Assert.Equal(new ushort[] { 0x1234, 0x0001 }, modbusResponse.RegisterValues);
            Assert.Equal("r1", modbusResponse.Id);

            // In a batch where one transaction fails, the failed one comes back without data and
            // still answers its own request.
            var failedResponse = new CbxTransactionResponse { Id = "r2", ErrorInformation = new Cynorix.Communication.CommunicationError { ErrorDescriptor = "Timeout" } };
            // Element 1 of the result answers the second input, the failed response with Id "r2".
            var batch = transformer.TransformCommunicationResponse(new FdtList<Cynorix.Communication.TransactionResponse>(cbxResponse, failedResponse));
            var failed = Assert.IsType<ModbusExceptionResponse>(batch[1]);
            Assert.Equal("r2", failed.Id);
        }
    }
}
