/*
 * Answers Modbus transactions from memory. The public Answer logs each request Id and answers the
 * requests in order, one response apiece. Register reads and writes act on Registers, and
 * identification requests return entries of Identification. Requests that fall outside the 300
 * registers, or are of any other kind, get an exception response.
 */
using System.Collections;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using Fdt;

namespace SydaRio.DtmManager.Tests
{
    /// <summary>
    /// A Modbus slave for the tests: answers register and coil requests from its own memory, and
    /// answers with an exception response outside it.
    /// </summary>
    internal class ModbusSlave
    {
        public readonly ushort[] Registers = new ushort[300];
        public readonly BitArray Coils = new BitArray(300);
        public readonly string[] Identification = { "Vendor", "P-100", "1.2", "http://vendor", "Product", "Model", "Application" };
        /// <summary>
        /// Lets tests check what was sent, such as nothing at all. It grows with every request and
        /// is never cleared.
        /// </summary>
        public readonly System.Collections.Generic.List<string> RequestIds = new System.Collections.Generic.List<string>();

        public FdtList<TransactionResponse> Answer(FdtList<TransactionRequest> requests)
        {
            var responses = new FdtList<TransactionResponse>();
            foreach (var request in requests)
            {
                RequestIds.Add(request.Id);
                responses.Add(Answer(request));
            }
            return responses;
        }

        private TransactionResponse Answer(TransactionRequest request)
        {
            var readRegisters = request as ModbusReadHoldingRegistersRequest;
            // The whole range must fit in the 300 registers: start 290 with quantity 10 is served,
            // while quantity 11 falls through to the exception response.
            if (readRegisters != null && readRegisters.StartAddress + readRegisters.Quantity <= Registers.Length)
            {
                var values = new ushort[readRegisters.Quantity];
                // A copy, so later writes to Registers do not change a response already returned.
                System.Array.Copy(Registers, readRegisters.StartAddress, values, 0, values.Length);
                return new ModbusReadHoldingRegistersResponse { Id = request.Id, RegisterValues = values };
            }
            var writeRegister = request as ModbusWriteSingleRegisterRequest;
            if (writeRegister != null && writeRegister.OutputAddress < Registers.Length)
            {
                Registers[writeRegister.OutputAddress] = writeRegister.SingleRegister;
                return new ModbusWriteSingleRegisterResponse { Id = request.Id };
            }
            var writeRegisters = request as ModbusWriteMultipleRegistersRequest;
            // The same bound as for reads, with the length of the written values as the count.
            if (writeRegisters != null && writeRegisters.OutputAddress + writeRegisters.RegisterValues.Length <= Registers.Length)
            {
                writeRegisters.RegisterValues.CopyTo(Registers, writeRegisters.OutputAddress);
                return new ModbusWriteMultipleRegistersResponse { Id = request.Id };
            }
            var identification = request as ModbusReadDeviceIdentificationRequest;
            if (identification != null)
            {
                var objects = new FdtList<ModbusIdentificationObject>();
                // Code 1 returns objects 0..2 ("Vendor", "P-100", "1.2"); any other code returns
                // 3..6. Each object id is its index in Identification.
                int first = identification.ReadDeviceIdCode == 1 ? 0 : 3, last = identification.ReadDeviceIdCode == 1 ? 2 : 6;
                for (int id = first; id <= last; id++)
                {
                    objects.Add(new ModbusIdentificationObject { ObjectId = (byte)id, ObjectValue = System.Text.Encoding.ASCII.GetBytes(Identification[id]) });
                }
                return new ModbusReadDeviceIdentificationResponse { Id = request.Id, ReadDeviceIdCode = identification.ReadDeviceIdCode, ModbusIdentificationObjects = objects };
            }
            // Reached by out-of-range register requests and by request types not handled above.
            return new ModbusExceptionResponse { Id = request.Id, ModbusService = ServiceOf(request) };
        }

        private static ModbusServiceEnum ServiceOf(TransactionRequest request)
        {
            if (request is ModbusWriteSingleRegisterRequest) return ModbusServiceEnum.WriteSingleRegister;
            if (request is ModbusWriteMultipleRegistersRequest) return ModbusServiceEnum.WriteMultipleRegisters;
            // Any other request type, and any read that is out of range, is reported as
            // ReadHoldingRegisters.
            return ModbusServiceEnum.ReadHoldingRegisters;
        }
    }
}
