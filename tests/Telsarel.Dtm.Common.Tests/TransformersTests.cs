/*
 * Checks that the Modbus FDT communication schema transformer turns Modbus requests and responses
 * into XML and back without losing data. Each test builds a message, serialises it with a
 * Create...Xml method, parses the XML back with the matching From-XML method and compares fields.
 * It also covers empty responses, exception responses and their classification, an unknown service
 * name, and the serial slave address of a connect request. xUnit creates a new class instance for
 * each test, so every test gets its own transformer.
 */
using System;
using System.Collections.Generic;
using Cynorix.Communication.Modbus;
using Cynorix.Dtm.Network.Modbus;
using Fdt.Transformers;
using Telsarel.Transformers;
using Xunit;

namespace Telsarel.Dtm.Common.Tests
{
    public class TransformersTests
    {
        private readonly CbxModbusFdtCommunicationSchemaTransformer _transformer = new CbxModbusFdtCommunicationSchemaTransformer();

        [Fact]
        public void TransactionsMapFromFdt12XmlAndBack()
        {
            // One reference is used for the request and the response, so the test can check it
            // survives the response's XML.
            var reference = Guid.NewGuid();
            // A read of 3 holding registers starting at address 100.
            var requestXml = _transformer.CreateTransactionRequestXml(new ModbusReadHoldingRegistersRequest(100, 3), reference);
            var request = Assert.IsType<ModbusReadHoldingRegistersRequest>(_transformer.CreateTransactionRequestFromXml(requestXml));
            var responseXml = _transformer.CreateTransactionResponseXml(new ModbusReadHoldingRegistersResponse(reference, new ushort[] { 0x1234, 0xABCD }));
            var response = Assert.IsType<ModbusReadHoldingRegistersResponse>(_transformer.CreateTransactionResponseFromXml(responseXml));

            // The casts make Equal compare ushort with ushort rather than int with ushort.
            Assert.Equal((ushort)100, request.StartAddress);
            Assert.Equal((ushort)3, request.Quantity);
            Assert.Equal(reference, response.CommunicationReference);
            Assert.Equal(new ushort[] { 0x1234, 0xABCD }, response.RegisterValues);
        }

        [Fact]
        public void AnEmptyResponseIsMadeForAWriteSingleRegisterRequest()
        {
            // The empty response must match the request's service, here write single register.
            Assert.IsType<ModbusWriteSingleRegisterResponse>(_transformer.CreateEmptyTransactionResponse(new ModbusWriteSingleRegisterRequest(1, 2)));
        }

        [Fact]
        public void AModbusExceptionResponseKeepsTheServiceItAnswersAndAnUnknownServiceIsRefused()
        {
            // One write service and one read service, so the mapping is checked beyond a single
            // case.
            foreach (var service in new[] { ModbusServiceEnum.WriteMultipleRegisters, ModbusServiceEnum.ReadCoils })
            {
                var xml = _transformer.CreateTransactionResponseXml(new ModbusExceptionResponse(Guid.NewGuid(), service, 3));
                var response = Assert.IsType<ModbusExceptionResponse>(_transformer.CreateTransactionResponseFromXml(xml));
                Assert.Equal(service, response.ModbusService);
                Assert.Equal((byte)3, response.ModbusExceptionCode);
                // An exception response is still classified as a normal transaction response.
                Assert.Equal(TypeOfTransactionResponse.Normal, _transformer.GetTypeOfTransactionResponse(xml));
            }

            // Replaces the quoted service name in the XML with one the parser does not accept.
            var unknown = _transformer.CreateTransactionResponseXml(new ModbusExceptionResponse(Guid.NewGuid(), ModbusServiceEnum.ReadCoils, 3))
                .Replace("\"ReadCoils\"", "\"ReadAllCoils\"");
            Assert.Throws<ArgumentException>(() => _transformer.CreateTransactionResponseFromXml(unknown));
        }

        [Fact]
        public void ConnectRequestXmlGivesTheSerialSlaveAddress()
        {
            var tag = Guid.NewGuid();
            // The device address is serial slave 7; the second Guid is empty.
            var xml = _transformer.CreateConnectRequestXml(new ModbusConnectRequest(tag, Guid.Empty, new ModbusDeviceSerialAddress(7)));
            // The tag is passed back as a string along with a null and an empty Guid list; the
            // parsed request must carry the tag again.
            var request = Assert.IsType<ModbusConnectRequest>(_transformer.CreateConnectRequestFromXml(xml, null, tag.ToString(), new List<Guid>()));

            Assert.Equal(tag, request.DtmSystemTag);
            // The cast succeeds only if the address came back as a serial address.
            Assert.Equal((byte)7, ((ModbusDeviceSerialAddress)request.Address).SlaveAddress);
        }
    }
}
