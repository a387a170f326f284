/*
 * Tests the Modbus bus mapping over a dataset of 130 registers. ReadAll builds one job reading
 * every register into a working copy. Its transaction requests are checked for bundling, then
 * answered by `ModbusSlave` or by exception responses and mapped back into the parameters. Further
 * tests check the register converters, bit-field extraction, and that the transaction manager
 * keeps only Modbus responses.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Fdt;
using SydaRio.DtmManager.Communication;
using SydaRio.DtmManager.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Communication.Modbus.Utils;
using SydaRio.DtmManager.DtmUiMessages.Modbus;
using SydaRio.DtmManager.Globalization;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Types.Online;
using Xunit;

namespace SydaRio.DtmManager.Tests
{
    public class ModbusMappingTests
    {
        /// <summary>An online dataset of 130 registers "R0".."R129" at the addresses 0..129.</summary>
        internal class Registers : OnlineParameterModel
        {
            public Registers()
            {
                for (int i = 0; i < 130; i++)
                {
                    AddUIntParameter("R" + i, new ResourceToken("R" + i), 0, new ResourceToken(""), true, true, true, false, false);
                }
            }

            /// <summary>
            /// Mapping i ties "R"+i to address i, one 16-bit register each, so ids and addresses
            /// line up with the dataset's parameters.
            /// </summary>
            public static IEnumerable<ModbusParameterMappingBase> Mappings()
            {
                return Enumerable.Range(0, 130).Select(i => (ModbusParameterMappingBase)ModbusBusMappingModel.CreateHoldingRegisterParameterMapping<uint>(
                    "R" + i, (ushort)i, 0, 16, (raw, position, length) => ModbusMappingConverters.ConvertToUInt16(raw, position, length), (value, position, length) => ModbusMappingConverters.ConvertFromUInt16((ushort)value, position, length)));
            }
        }

        internal class RegisterMapping : ModbusBusMappingModel
        {
            public override void SetupBusMapping()
            {
                foreach (var mapping in Registers.Mappings())
                {
                    Mappings.Add(mapping);
                }
            }
        }

        private static BusMappingJobBase ReadAll(Parameter.Model.Parameters.WorkingCopy.IWorkingCopy workingCopy)
        {
            var mapping = new RegisterMapping();
            // Mappings stays empty until SetupBusMapping runs, and CreateBusMappingJob needs it
            // filled.
            mapping.SetupBusMapping();
            // One read request per register and no writes; the read values land in the working
            // copy passed in.
            var reads = Enumerable.Range(0, 130).Select(i => new ParameterReadRequest { ParameterId = "R" + i }).ToList();
            return mapping.CreateBusMappingJob(reads.AsReadOnly(), new List<ParameterWriteRequest>().AsReadOnly(), workingCopy);
        }

        [Fact]
        public void ReadsAreBundledWithinTheModbusLimit()
        {
            var requests = ReadAll(new Registers().CreateWorkingCopy()).CreateTransactionRequests();

            // 130 contiguous registers exceed 125, the most a single ReadHoldingRegisters request
            // may ask for, so they split into 125 + 5.
            Assert.Equal(new ushort[] { 125, 5 }, requests.Cast<ModbusReadHoldingRegistersRequest>().Select(r => r.Quantity).ToArray());
        }

        [Fact]
        public void ResponsesAreMappedToTheParameters()
        {
            var workingCopy = new Registers().CreateWorkingCopy();
            var job = ReadAll(workingCopy);
            var slave = new ModbusSlave();
            // Register 7 lies in the first request (0..124) and 128 in the second (125..129), so
            // both responses must be mapped.
            slave.Registers[7] = 700;
            slave.Registers[128] = 12800;

            var requests = job.CreateTransactionRequests();
            // The slave gives each response the Id of its request.
            job.MapTransactionResponses(slave.Answer(requests), requests);

            Assert.Equal(700u, ((UIntOnlineParameter)workingCopy.ParameterAccess.GetParameter("R7")).Value);
            Assert.Equal(12800u, ((UIntOnlineParameter)workingCopy.ParameterAccess.GetParameter("R128")).Value);
        }

        [Fact]
        public void ExceptionResponseMarksTheParametersWithAnError()
        {
            var workingCopy = new Registers().CreateWorkingCopy();
            var job = ReadAll(workingCopy);

            var requests = job.CreateTransactionRequests();
            // Every request gets an exception response carrying its own Id, so all 130 parameters
            // should carry error info; R3 is one sample.
            var responses = new FdtList<TransactionResponse>(requests.Select(r => (TransactionResponse)new ModbusExceptionResponse { Id = r.Id, ModbusService = ModbusServiceEnum.ReadHoldingRegisters }));
            job.MapTransactionResponses(responses, requests);

            Assert.Equal("Modbus Function error.", ((UIntOnlineParameter)workingCopy.ParameterAccess.GetParameter("R3")).ErrorInfo);
        }

        [Fact]
        public void RegisterConvertersConvertValues()
        {
            // 32-bit values round-trip through their register form with position 0 and length 32.
            Assert.Equal(-123456, ModbusMappingConverters.ConvertToInt32(ModbusMappingConverters.ConvertFromInt32(-123456, 0, 32), 0, 32));
            Assert.Equal(2.5f, ModbusMappingConverters.ConvertToSingle(ModbusMappingConverters.ConvertFromSingle(2.5f, 0, 32), 0, 32));
            // Position 8, length 8 of the single register 0xAB00 gives the byte 0xAB.
            Assert.Equal((byte)0xAB, ModbusMappingConverters.ConvertToByte(new ushort[] { 0xAB00 }, 8, 8));
        }

        [Fact]
        public void BitFieldsCrossingAByteBorderAreExtractedRightAligned()
        {
            // Bits 6..9 (MSB first) of 0x03 0xC0 are 1111; bits 4..15 of 0x0A 0xBC are 0xABC.
            Assert.Equal(new byte[] { 0x0F }, BitOperations.ExtractByteData(new byte[] { 0x03, 0xC0 }, 6, 4));
            // The extracted bytes are swapped before ConvertToUInt; 1111 gives 15.
            Assert.Equal(15u, BitOperations.ConvertToUInt(BitOperations.Swap(BitOperations.ExtractByteData(new byte[] { 0x03, 0xC0 }, 6, 4))));
            // Twelve bits of 0x0A 0xBC starting at bit 4 are A, B, C, so the result is 0xABC
            // (2748).
            Assert.Equal(0xABCu, BitOperations.ConvertToUInt(BitOperations.Swap(BitOperations.ExtractByteData(new byte[] { 0x0A, 0xBC }, 4, 12))));
        }

        [Fact]
        public void TransactionManagerSkipsResponsesOfOtherProtocols()
        {
            var modbusResponse = new ModbusWriteSingleRegisterResponse { Id = "1" };
            // OtherResponse is not a Modbus response and must be dropped.
            var responses = new TransactionResponse[] { modbusResponse, new OtherResponse() };

            List<ModbusServiceResponse> messages = new ModbusTransactionManager().MapTransactionResponseToResponseMessage(responses);

            // The kept message wraps the very response object, not a copy.
            Assert.Same(modbusResponse, messages.Single().ModbusResponse);
        }

        /// <summary>
        /// Empty on purpose; it exists only as a non-Modbus response type.
        /// </summary>
        private class OtherResponse : TransactionResponse
        {
        }
    }
}
