using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cynorix.Communication;
using Cynorix.Communication.Modbus;
using SydaRio.DtmManager.Communication.Modbus.ParameterMapping;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using System.Globalization;

namespace SydaRio.DtmManager.Communication.Modbus.TransactionCreation
{
    /// <summary>
    /// Create transaction request from mappings.
    /// </summary>
    class ModbusTransactionCreator : IModbusTransactionCreator
    {
        #region delegates

        /// <summary>
        /// Read handlers turn one grouped block of mappings into one request; the creator passes
        /// them in so grouping and Id assignment stay shared across coil, discrete input and
        /// register reads.
        /// </summary>
        private delegate TransactionRequest CreateReadTransactionRequestHandler(ModbusTransactionRequestData requestData);
        /// <summary>
        /// Write handlers also take the parameter access, because the request carries the values to
        /// send, not just the address range.
        /// </summary>
        private delegate TransactionRequest CreateWriteTransactionRequestHandler(ModbusTransactionRequestData requestData, IParameterAccess parameterAccess);

        #endregion

        #region contructor

        /// <summary>
        /// The bus mapping configuration supplies the per-request maximum quantities that decide
        /// where groups are split, so it is required up front.
        /// </summary>
        public ModbusTransactionCreator(ModbusBusMappingConfiguration busMappingConfig)
        {
            if(busMappingConfig == null)
            {
                throw new ArgumentNullException("busMappingConfig");
            }
            _busMappingConfig = busMappingConfig;
        }

        #endregion

        #region public method

        /// <summary>
        /// Create ModbusReadCoilRequest array from mappings by following rules :
        /// 1. All of the mapping address must be continuous.
        /// 2. Total number of coils must be less than or equal to Maximum quantity.
        /// </summary>
        /// <param name="mappings">A collection of mapping information.</param>
        /// <returns>A readonly array of ModbusReadCoilsRequest.</returns>
        public IEnumerable<TransactionRequest> CreateReadCoilRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings)
        {
            // Coils and discrete inputs share ReadIOsRequestData: both are one address per bit, so
            // grouping is identical and only the request type differs.
            IEnumerable<ModbusTransactionRequestData> requestData = GetRequestData<ReadIOsRequestData>(mappings);

            return CreateReadTransactionRequests(requestData, CreateReadCoilRequest);
        }

        /// <summary>
        /// Create ModbusReadDiscreteInputRequest array from mappings by following rules :
        /// 1. All of the mapping address must be continuous.
        /// 2. Total number of coils must be less than or equal to Maximum quantity.
        /// </summary>
        /// <param name="mappings">A collection of mapping information.</param>
        /// <returns>A readonly array of ModbusReadDiscreteInputRequest.</returns>
        public IEnumerable<TransactionRequest> CreateReadDiscreteInputsRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings)
        {
            IEnumerable<ModbusTransactionRequestData> requestData = GetRequestData<ReadIOsRequestData>(mappings);

            return CreateReadTransactionRequests(requestData, CreateReadDiscreteInputRequest);
        }

        /// <summary>
        /// Create ModbusReadHoldingRegistersRequest array from mappings by following rules :
        /// 1. If Bit Length is 16, then map to one address. 
        /// Otherwise need to calculate how many address will be mapped (RN) by following formula:
        /// RN = Ceiling [(BitLength + 16x - 1)/ 16] 
        /// 16x means multiple of 16.
        /// 2. All of the mapping address must be continuous.
        /// 3. Total number of Register must be less than or equal to Maximum quantity.
        /// </summary>
        /// <param name="mappings">A collection of mapping information.</param>
        /// <returns>A readonly array of <see cref="ModbusReadHoldingRegistersRequest"/></returns>
        public IEnumerable<TransactionRequest> CreateReadHoldingRegistersRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings)
        {
            // Holding and input registers share ReadRegistersRequestData, whose end address
            // accounts for mappings that span more than one 16-bit register.
            IEnumerable<ModbusTransactionRequestData> requestData = GetRequestData<ReadRegistersRequestData>(mappings);

            return CreateReadTransactionRequests(requestData, CreateReadHoldingRegistersRequest);
        }

        /// <summary>
        /// Create ModbusReadInputRegisterRequest array from mappings by following rules :
        /// 1. If Bit Length is 16, then map to one address. 
        /// Otherwise need to calculate how many address will be mapped (RN) by following formula:
        /// RN = Ceiling [(BitLength + 16x - 1)/ 16] 
        /// 16x means multiple of 16.
        /// 2. All of the mapping address must be continuous.
        /// 3. Total number of Register must be less than or equal to Maximum quantity.
        /// </summary>
        /// <param name="mappings">A collection of mapping information.</param>
        /// <returns>A readonly array of ModbusReadInputRegisterRequest.</returns>
        public IEnumerable<TransactionRequest> CreateReadInputRegistersRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings)
        {
            IEnumerable<ModbusTransactionRequestData> requestData = GetRequestData<ReadRegistersRequestData>(mappings);

            return CreateReadTransactionRequests(requestData, CreateReadInputRegistersRequest);
        }

        /// <summary>
        /// Create ModbusWriteCoilRequest array from mappings by following rules :
        /// 1. All of the mapping address must be continuous.
        /// 2. Total number of coils must be less than or equal to Maximum quantity.
        /// If the Total number of coils is greater than 1 , then create one ModbusWriteMultipleCoilsRequest.
        /// If the Total number of coils is 1, then create one ModbusWriteSingleCoilRequest.
        /// </summary>
        /// <param name="mappings">A collection of mapping information.</param>
        /// <param name="parameterAccess">A parameter access that will be written to device.</param>
        /// <returns>A ModbusWriteCoilRequest array.</returns>
        public IEnumerable<TransactionRequest> CreateWriteCoilRequests(ReadOnlyCollection<ModbusParameterMappingBase> mappings,
            IParameterAccess parameterAccess)
        {
            IEnumerable<ModbusTransactionRequestData> requestData = GetRequestData<WriteIOsRequestData>(mappings);

            return CreateWriteTransactionRequests(requestData, parameterAccess, CreateWriteCoilRequest);
        }

        /// <summary>
        /// Create Modbus write holding Register request array from mappings by following rules :
        /// 1. If Bit Length is 16, then map to one address. 
        /// Otherwise need to calculate how many address will be mapped (RN) by following formula:
        /// RN = Ceiling [(BitLength + 16x - 1)/ 16] 
        /// 16x means multiple of 16.
        /// 2. All of the mapping address must be continuous.
        /// 3. Total number of Register must be less than or equal to Maximum quantity.
        /// </summary>
        /// <param name="mappings">A collection of mapping information.</param>
        /// <param name="parameterAccess">A parameter access that will be written to device.</param>
        /// <returns>A readonly array of <see cref="TransactionRequest"/>.</returns>
        public IEnumerable<TransactionRequest> CreateWriteHoldingRegisterRequest(ReadOnlyCollection<ModbusParameterMappingBase> mappings,
            IParameterAccess parameterAccess)
        {
            IEnumerable<ModbusTransactionRequestData> requestData = GetRequestData<WriteRegistersRequestData>(mappings);

            return CreateWriteTransactionRequests(requestData, parameterAccess, CreateWriteHoldingRegisterRequest);
        }

        #endregion

        #region private method

        /// <summary>
        /// Retrieve the transaction request data from mapping information.
        /// </summary>
        /// <typeparam name="T">Request data type will be created.</typeparam>
        /// <param name="mappings">A collection of mapping information.</param>
        /// <returns>A collection of transaction request data.</returns>
        /// <exception cref="T:System.ArgumentNullException"> Parameter mappings is null.</exception>
        private IEnumerable<ModbusTransactionRequestData> GetRequestData<T>(ReadOnlyCollection<ModbusParameterMappingBase> mappings)
            where T : ModbusTransactionRequestData,new()
        {
            // Null mappings throw here, while an empty collection below yields no requests rather
            // than an error.
            if(mappings == null)
            {
                throw new ArgumentNullException(string.Format(CultureInfo.InvariantCulture, "mappings."));
            }

            if(mappings.Count <= 0)
            {
                return new List<ModbusTransactionRequestData>();
            }

            List<ModbusTransactionRequestData> requestDataBundle = new List<ModbusTransactionRequestData>();

            // The first mapping always starts a group, since there is nothing yet to be sequential
            // with; this also means GetStartAddress never sees an empty group.
            T requestData = new T();
            requestData.BusMappingConfig = _busMappingConfig;
            requestData.Add(mappings[0]);

            // Mappings are taken in the given order; grouping only compares each mapping with the
            // current group's end, so callers must pass them sorted by address for groups to be as
            // large as possible.
            for(int pos = 1; pos < mappings.Count; pos++)
            {
                ModbusParameterMappingBase mapping = mappings[pos];
                // A new group starts when the next mapping leaves a gap after the end address or
                // would push the group over the configured maximum quantity. For example, with a
                // coil maximum of 3, addresses 10, 11, 12, 13 give groups 10-12 and 13.
                if(!requestData.IsSequentialParameterMapping(mapping))
                {
                    // GetRequestData may return more than one request data per group, so the
                    // result is appended with AddRange rather than Add.
                    requestDataBundle.AddRange(requestData.GetRequestData());

                    requestData = new T();
                    requestData.BusMappingConfig = _busMappingConfig;
                }

                // The mapping is added after any split, so it becomes the first member of the new
                // group when the previous one was closed.
                requestData.Add(mapping);
            }

            // The last open group is never flushed inside the loop, so it must be added once the
            // loop ends.
            requestDataBundle.AddRange(requestData.GetRequestData());

            return requestDataBundle;
        }

        /// <summary>
        /// Create ModbusReadCoilsRequest array from request data
        /// </summary>
        /// <param name="requestData">Request data contains information for creating transaction request.</param>
        /// <returns>ModbusReadCoilsRequest.</returns>
        /// <exception cref="T:System.ArgumentException">Some argument is invalid.</exception>
        private TransactionRequest CreateReadCoilRequest(ModbusTransactionRequestData requestData)
        {
            ReadIOsRequestData ioRequestData = requestData as ReadIOsRequestData;
            if(ioRequestData == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type of request data is not ReadIOsRequestData type."));
            }

            // Quantity is end minus start plus one, so for bits the count includes any gaps inside
            // the group.
            return new ModbusReadCoilsRequest(ioRequestData.GetStartAddress(),
                ioRequestData.GetQuantity());
        }

        /// <summary>
        /// Create ModbusReadDiscreteInputsRequest array from request data.
        /// </summary>
        /// <param name="requestData">Request data contains information for creating transaction request.</param>
        /// <returns>ModbusReadDiscreteInputsRequest.</returns>
        /// <exception cref="T:System.ArgumentException">Some argument is invalid.</exception>
        private TransactionRequest CreateReadDiscreteInputRequest(ModbusTransactionRequestData requestData)
        {
            ReadIOsRequestData ioRequestData = requestData as ReadIOsRequestData;
            if(ioRequestData == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type of request data is not ReadIOsRequestData type."));
            }

            return new ModbusReadDiscreteInputsRequest(ioRequestData.GetStartAddress(),
                ioRequestData.GetQuantity());
        }

        /// <summary>
        /// Create ModbusReadHoldingRegistersRequest array from request data.
        /// </summary>
        /// <param name="requestData">Request data contains information for creating transaction request.</param>
        /// <returns>ModbusReadHoldingRegistersRequest.</returns>
        /// <exception cref="T:System.ArgumentException">Some argument is invalid.</exception>
        private TransactionRequest CreateReadHoldingRegistersRequest(ModbusTransactionRequestData requestData)
        {
            ReadRegistersRequestData registerRequestData = requestData as ReadRegistersRequestData;
            if(registerRequestData == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type of request data is not ReadRegisterRequestData type."));
            }

            return new ModbusReadHoldingRegistersRequest(registerRequestData.GetStartAddress(),
                registerRequestData.GetQuantity());
        }

        /// <summary>
        /// Create ModbusReadInputRegistersRequest array from request data.
        /// </summary>
        /// <param name="requestData">Request data contains information for creating transaction request.</param>
        /// <returns>ModbusReadInputRegistersRequest.</returns>
        /// <exception cref="T:System.ArgumentException">Some argument is invalid.</exception>
        private TransactionRequest CreateReadInputRegistersRequest(ModbusTransactionRequestData requestData)
        {
            ReadRegistersRequestData registerRequestData = requestData as ReadRegistersRequestData;
            if(registerRequestData == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type of request data is not ReadRegisterRequestData type."));
            }

            return new ModbusReadInputRegistersRequest(registerRequestData.GetStartAddress(),
                registerRequestData.GetQuantity());
        }

        /// <summary>
        /// Create ModbusWriteRequest from mappings by following rules :
        /// 1. All of the mapping address must be continuous.
        /// 2. Total number of coils must be less than or equal to Maximum quantity.
        /// If the Total number of coils is greater than 1 , then create one ModbusWriteMultipleCoilsRequest.
        /// If the Total number of coils is 1, then create one ModbusWriteSingleCoilRequest.
        /// </summary>
        /// <param name="requestData">Request data contains information for creating transaction request.</param>
        /// <param name="parameterAccess">A parameter access.</param>
        /// <returns>ModbusWriteCoilRequest.</returns>
        /// <exception cref="T:System.ArgumentException">Some argument is invalid.</exception>
        private TransactionRequest CreateWriteCoilRequest(ModbusTransactionRequestData requestData, IParameterAccess parameterAccess)
        {
            WriteIOsRequestData ioRequestData = requestData as WriteIOsRequestData;
            if(ioRequestData == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type of request data is not WriteIORequestData type."));
            }

            TransactionRequest transactionRequest = null;

            ushort startAddress = ioRequestData.GetStartAddress();
            // Bits are ordered like the contained mappings, so bit 0 belongs to the start address.
            BitArray bits = ioRequestData.GetValue(parameterAccess);

            // A group covering one address becomes a single-coil write; any wider group becomes a
            // multiple-coils write with one bit per contained mapping.
            switch(ioRequestData.GetRequestType())
            {
                case WriteIOsRequestData.RequestType.WriteSingleCoilRequest:
                    transactionRequest = new ModbusWriteSingleCoilRequest(startAddress, bits[0]);
                    break;
                case WriteIOsRequestData.RequestType.WriteMultipleCoilsRequest:
                    transactionRequest = new ModbusWriteMultipleCoilsRequest(startAddress, bits);
                    break;
            }

            return transactionRequest;
        }

        /// <summary>
        /// Create ModbusWriteRequest from mappings by following rules :
        /// 1. If Bit Length is 16, then map to one address. 
        /// Otherwise need to calculate how many address will be mapped (RN) by following formula:
        /// RN = Ceiling [(BitLength + 16x - 1)/ 16] 
        /// 16x means multiple of 16.
        /// 2. All of the mapping address must be continuous.
        /// 3. Total number of Register must be less than or equal to Maximum quantity.
        /// 3. Assign high to all of bit outside the mapping portion of the first address.
        /// 4. Assign low to all of the bit outside the mapping portion of the last bit of address.
        /// If the Total number of registers is greater than 1 , then create one WriteMultipleRegistersRequest.
        /// If the total number of registers is 1, then create one ModbusMaskWriteRegisterRequest.
        /// </summary>
        /// <param name="requestData">Request data contains information for creating transaction request.</param>
        /// <param name="parameterAccess">A parameter access.</param>
        /// <returns>ModbusWriteRequest.</returns>
        private TransactionRequest CreateWriteHoldingRegisterRequest(ModbusTransactionRequestData requestData, IParameterAccess parameterAccess)
        {
            WriteRegistersRequestData registerRequestData = requestData as WriteRegistersRequestData;
            if(registerRequestData == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The type of request data is not WriteRegisterRequestData type."));
            }

            TransactionRequest transactionRequest = null;
            WriteRegistersRequestData.RequestType requestType = registerRequestData.GetRequestType();
            // Values are read before the switch because every request type here takes its data
            // from this array; the mask write uses element 0 as the OR mask.
            ushort[] values = registerRequestData.GetValue(parameterAccess);
            ushort startAddress = registerRequestData.GetStartAddress();

            switch(requestType)
            {
                // A mask write changes only the mapped bits of one register; the AND mask from the
                // request data keeps the bits outside the mapping.
                case WriteRegistersRequestData.RequestType.MaskWriteRegisterRequest:
                    ushort andMask = registerRequestData.GetAndMaskData();
                    ushort orMask = values[0];
                    transactionRequest = new ModbusMaskWriteRegisterRequest(startAddress,
                        andMask, orMask);
                    break;
                case WriteRegistersRequestData.RequestType.WriteSingleRegisterRequest:
                    transactionRequest = new ModbusWriteSingleRegisterRequest(startAddress,
                        values[0]);
                    break;
                case WriteRegistersRequestData.RequestType.WriteMultipleRegistersRequest:
                    transactionRequest = new ModbusWriteMultipleRegistersRequest(startAddress,
                        values);
                    break;
            }

            return transactionRequest;
        }

        /// <summary>
        /// Create read transaction request array from a collection of modbus transaction request data.
        /// </summary>
        /// <param name="requestDataCollection">A collection of read transaction request data.</param>
        /// <param name="handler">
        /// Read transaction request handler which is able to create read transaction request from provided request data.
        /// </param>
        /// <returns>A collection of read transaction requests.</returns>
        /// <exception cref="T:System.ArgumentNullException">requestDataCollection is null.</exception>
        /// <exception cref="T:System.ArgumentException">Argument is invalid.</exception>
        private IEnumerable<TransactionRequest> CreateReadTransactionRequests(IEnumerable<ModbusTransactionRequestData> requestDataCollection,
            CreateReadTransactionRequestHandler handler)
        {
            List<TransactionRequest> transactionRequests = new List<TransactionRequest>();

            foreach(ModbusTransactionRequestData requestData in requestDataCollection)
            {
                if(handler!=null)
                {
                    var request = handler(requestData);
                    if(request != null)
                    {
                        // Every created request gets a fresh GUID string as Id so that replies can
                        // be matched to their request; requests for which the handler returns null
                        // are dropped and get no Id.
                        request.Id = Guid.NewGuid().ToString();
                        transactionRequests.Add(request);
                    }
                }
            }

            return transactionRequests;
        }

        /// <summary>
        /// Create write transaction request array from a collection of modbus transaction request data.
        /// </summary>
        /// <param name="requestDataCollection">A collection of write transaction request data.</param>
        /// <param name="parameterAccess">The parameter access will be written to device.</param>
        /// <param name="handler">
        /// Write transaction request handler which is able to create write transaction request from provided request data.
        /// </param>
        /// <returns>A collection of write transaction requests.</returns>
        /// <exception cref="T:System.ArgumentNullException">requestDataCollection is null.</exception>
        /// <exception cref="T:System.ArgumentException">Argument is invalid.</exception>
        private IEnumerable<TransactionRequest> CreateWriteTransactionRequests(IEnumerable<ModbusTransactionRequestData> requestDataCollection, IParameterAccess parameterAccess,
            CreateWriteTransactionRequestHandler handler)
        {
            List<TransactionRequest> transactionRequests = new List<TransactionRequest>();

            foreach(ModbusTransactionRequestData requestData in requestDataCollection)
            {
                if(handler != null)
                {
                    var request = handler(requestData, parameterAccess);
                    if(request != null)
                    {
                        // Same Id rule as for reads: one new GUID per non-null write request.
                        request.Id = Guid.NewGuid().ToString();
                        transactionRequests.Add(request);
                    }
                }
            }

            return transactionRequests;
        }

        #endregion

        #region private field

        /// <summary>
        /// Shared by reference with every request data this creator builds, which read their
        /// maximum quantities from it.
        /// </summary>
        private readonly ModbusBusMappingConfiguration _busMappingConfig;
        #endregion
    }
}
