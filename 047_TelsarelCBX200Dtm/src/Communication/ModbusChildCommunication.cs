/*
 * Serves as the Modbus child communication channel over the DTM's serial port. Connect builds an
 * RTU serial master on the configured port, and Transaction turns each Modbus request object into
 * a call on that master, returning a response that carries the request's Id. The master field is
 * the only state shared between them, so Connect must run before any Transaction, and every
 * handler uses the master it created. Disconnect only acknowledges the request and does not close
 * the master or the port.
 */
namespace Telsarel.CBX200.Dtm.Communication
{
    using Fdt;
    using Cynorix.Communication;
    using Cynorix.Communication.Modbus;
    using Cynorix.Dtm.CommonComponent.Contract;
    using Fdt.Frame;
    using Modbus.Device;
    using System;
    using System.Linq;

    public class ModbusChildCommunication : IProtocolSpecificChildCommunication
    {
        /// <summary>
        /// Every request is sent to unit address 1; the address in the connect request is only
        /// echoed back in the connect response and never used for the wire traffic.
        /// </summary>
        private const byte SlaveAddress = 1;

        /// <summary>
        /// The model instance managing the DTM.
        /// </summary>
        private DeviceModel _deviceModel;

        /// <summary>
        /// Assigned only in Connect, and only when communication has not been aborted; all
        /// transaction handlers read it without checking it.
        /// </summary>
        private IModbusSerialMaster m_modbuSerialMaster;


        /// <summary>
        /// Initializes a new instance of this class.
        /// </summary>
        /// <param name="deviceModel">Device model instance.</param>
        public ModbusChildCommunication(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }


        #region IProtocolSpecificChildCommunication Members

        public ConnectResponse Connect(ConnectRequest request, ProgressCallback progress, AbortCallback abortCallback)
        {
            if (!_deviceModel.CommunicationAborted)
            {
                // The Begin/End pair is called back to back, so the topology lookup blocks until
                // the child DTM proxy is available; the using block disposes the proxy once its
                // product name has been checked.
                using (IDtmProxy dtmProxy = _deviceModel.DtmComponent.FrameApplication.Topology.EndGetDtm(_deviceModel.DtmComponent.FrameApplication.Topology.BeginGetDtm(request.DtmSystemTag, null, null)))
                {
                    if (dtmProxy.DtmType.ProductName == "ACT20C-AI-AO-MTCP")
                    {
                        // Only for this one product name, five bytes decoded from a fixed string
                        // are written to the serial port before the Modbus master is created.
                        _deviceModel.SerialPortAccessor.Write(HelperFunctions.DecodeBytes("0123456789"), 0, 5);
                    }
                }

                // Each successful Connect replaces the master with a new one on the port returned
                // by the serial port accessor.
                m_modbuSerialMaster = ModbusSerialMaster.CreateRtu(_deviceModel.SerialPortAccessor.GetConfiguredSerialPort());
            }
            // The response is returned even when communication was aborted. The cast throws
            // InvalidCastException if the request is not a ModbusConnectRequest.
            return new ModbusConnectResponse(request.DtmSystemTag, ((ModbusConnectRequest)request).Address);
        }


        public DisconnectResponse Disconnect(DisconnectRequest request, ProgressCallback progress)
        {
            return new ModbusDisconnectResponse(request.CommunicationReference);
        }


        /// <summary>
        /// Requests are dispatched by runtime type in list order, so the responses come back in the
        /// same order as the requests. The first unsupported type throws, and the responses already
        /// built for that call are discarded.
        /// </summary>
        public FdtList<TransactionResponse> Transaction(FdtList<TransactionRequest> requests, Guid communicationReference, ProgressCallback<FdtList<TransactionResponse>> progress)
        {
            FdtList<TransactionResponse> responses = new FdtList<TransactionResponse>();
            foreach (TransactionRequest request in requests)
            {
                if (request is ModbusReadHoldingRegistersRequest)
                {
                    responses.Add(HandleReadHoldingRegistersRequest(communicationReference, (ModbusReadHoldingRegistersRequest)request));
                    continue;
                }
                if (request is ModbusMaskWriteRegisterRequest)
                {
                    responses.Add(HandleMaskWriteRegisterRequest(communicationReference, (ModbusMaskWriteRegisterRequest)request));
                    continue;
                }
                if (request is ModbusWriteMultipleRegistersRequest)
                {
                    responses.Add(HandleWriteMultipleRegistersRequest(communicationReference, (ModbusWriteMultipleRegistersRequest)request));
                    continue;
                }
                if (request is ModbusWriteSingleRegisterRequest)
                {
                    responses.Add(HandleWriteSingleRegisterRequest(communicationReference, (ModbusWriteSingleRegisterRequest)request));
                    continue;
                }
                if (request is ModbusReadInputRegistersRequest)
                {
                    responses.Add(HandleReadInputRegistersRequest(communicationReference, (ModbusReadInputRegistersRequest)request));
                    continue;
                }
                throw new ApplicationException("Modbus request is not implemented.");

            }
            return responses;
        }


        #endregion
        
        
        
        #region transactions


        private TransactionResponse HandleMaskWriteRegisterRequest(Guid communicationReference, ModbusMaskWriteRegisterRequest transactionRequest)
        {
            // Mask write is done as a read of one holding register followed by a write: new =
            // (current AND AndMask) OR (OrMask AND NOT AndMask). Example: current 0x12, AndMask
            // 0xF2, OrMask 0x25 gives 0x12 | (0x25 & 0x0D) = 0x12 | 0x05 = 0x17. Single() throws
            // if the read does not return exactly one value.
            ushort register = (ushort)(m_modbuSerialMaster.ReadHoldingRegisters(SlaveAddress, transactionRequest.ReferenceAddress, 1).Single() & transactionRequest.AndMask | transactionRequest.OrMask & ~transactionRequest.AndMask);
            m_modbuSerialMaster.WriteSingleRegister(SlaveAddress, transactionRequest.ReferenceAddress, register);
            ModbusMaskWriteRegisterResponse response = new ModbusMaskWriteRegisterResponse(communicationReference)
            {
                Id = transactionRequest.Id,
            };
            return response;

        }


        public TransactionResponse HandleReadHoldingRegistersRequest(Guid communicationReference, ModbusReadHoldingRegistersRequest transactionRequest)
        {
            // Reads Quantity consecutive holding registers starting at StartAddress, and the
            // resulting array is handed to the response unchanged.
            ushort[] registers = m_modbuSerialMaster.ReadHoldingRegisters(SlaveAddress, transactionRequest.StartAddress, transactionRequest.Quantity);
            ModbusReadHoldingRegistersResponse response = new ModbusReadHoldingRegistersResponse(communicationReference, registers)
            {
                Id = transactionRequest.Id,
            };
            return response;
        }
        
        private TransactionResponse HandleReadInputRegistersRequest(Guid communicationReference, ModbusReadInputRegistersRequest transactionRequest)
        {
            ushort[] registers = m_modbuSerialMaster.ReadInputRegisters(SlaveAddress, transactionRequest.StartAddress, transactionRequest.Quantity);
            ModbusReadInputRegistersResponse response = new ModbusReadInputRegistersResponse(communicationReference, registers)
            {
                Id = transactionRequest.Id,
            };
            return response;
        }


        private TransactionResponse HandleWriteMultipleRegistersRequest(Guid communicationReference, ModbusWriteMultipleRegistersRequest transactionRequest)
        {
            // Writes all RegisterValues starting at OutputAddress in one request; the response
            // carries only the Id, with no echo of the written values.
            m_modbuSerialMaster.WriteMultipleRegisters(SlaveAddress, transactionRequest.OutputAddress, transactionRequest.RegisterValues);
            ModbusWriteMultipleRegistersResponse response = new ModbusWriteMultipleRegistersResponse(communicationReference)
            {
                Id = transactionRequest.Id,
            };
            return response;
        }


        private TransactionResponse HandleWriteSingleRegisterRequest(Guid communicationReference, ModbusWriteSingleRegisterRequest transactionRequest)
        {
            m_modbuSerialMaster.WriteSingleRegister(SlaveAddress, transactionRequest.OutputAddress, transactionRequest.SingleRegister);
            ModbusWriteSingleRegisterResponse response = new ModbusWriteSingleRegisterResponse(communicationReference)
            {
                Id = transactionRequest.Id,
            };
            return response;
        }
        #endregion
    }
}
