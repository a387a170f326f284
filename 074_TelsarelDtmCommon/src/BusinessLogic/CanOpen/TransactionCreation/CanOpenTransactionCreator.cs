/*
 * Turns parameter mappings into CANopen SDO upload and download transaction requests, one request
 * per mapping. Each request gets a fresh GUID as its Id, which response mappers use to find the
 * request that a response belongs to.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionCreation
{
    internal class CanOpenTransactionCreator : ICanOpenTransactionCreator
    {
        private readonly CanOpenBusMappingConfiguration busMappingConfig;

        public CanOpenTransactionCreator(CanOpenBusMappingConfiguration busMappingConfig)
        {
            if (busMappingConfig == null)
            {
                throw new ArgumentNullException("busMappingConfig");
            }

            this.busMappingConfig = busMappingConfig;
        }

        public IEnumerable<TransactionRequest> CreateSdoUploadRequests(
            ReadOnlyCollection<CanOpenParameterMappingBase> mappings)
        {
            var requests = new List<TransactionRequest>();
            foreach (var parameterMapping in mappings)
            {
                // Length and StartAddress are cast to byte, so only their low eight bits remain;
                // for example, a Length of 300 becomes 44.
                var request = new CanOpenSdoUploadRequest(
                    parameterMapping.Index,
                    parameterMapping.SubIndex,
                    (byte)parameterMapping.Length,
                    (byte)parameterMapping.StartAddress,
                    parameterMapping.EncodedData) { Id = Guid.NewGuid().ToString() };
                requests.Add(request);
            }
            return requests;
        }

        public IEnumerable<TransactionRequest> CreateSdoDownloadRequests(
            ReadOnlyCollection<CanOpenParameterMappingBase> mappings,
            IParameterAccess parameterAccess)
        {
            var requests = new List<TransactionRequest>();
            foreach (var parameterMapping in mappings)
            {
                // The direct cast throws InvalidCastException for any mapping that is not an
                // SdoParameterMappingBase, so the list must hold only SDO mappings, such as those
                // from CanOpenParameterMappingClassifier.SdoParameterMappings.
                var sdoMapping = (SdoParameterMappingBase)parameterMapping;
                // The value is read from parameterAccess when the request is created. The start
                // address is fixed at 0, and Length is cast to ushort, so only its low 16 bits
                // remain.
                var request = new CanOpenSdoDownloadRequest(
                    parameterMapping.Index,
                    parameterMapping.SubIndex,
                    sdoMapping.GetValue(parameterAccess),
                    parameterMapping.EncodedData,
                    (ushort)parameterMapping.Length,
                    0)
                {
                    Id = Guid.NewGuid().ToString()
                };
                requests.Add(request);
            }
            return requests;
        }
    }
}
