/*
 * Turns CANopen parameter mappings into SDO transaction requests, one request per mapping in input
 * order. Each request gets a new GUID string as its Id, which the response mappers later use to
 * pair a response with its request. Download requests also read the value to write through
 * parameter access.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.CANopen.DataTypes.Communication;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen;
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

        public IEnumerable<TransactionRequest> CreateSdoUploadRequests(ReadOnlyCollection<CanOpenParameterMappingBase> mappings)
        {
            var requests = new List<TransactionRequest>();

            foreach (var mapping in mappings)
            {
                // Length and StartAddress are narrowed to byte, so only values from 0 to 255 pass
                // through unchanged.
                CanOpenSdoUploadRequest request = new CanOpenSdoUploadRequest(
                    mapping.Index,
                    mapping.SubIndex,
                    (byte)mapping.Length,
                    (byte)mapping.StartAddress,
                    mapping.EncodedData)
                {
                    Id = Guid.NewGuid().ToString(),
                };
                requests.Add(request);
            }

            return requests;
        }

        public IEnumerable<TransactionRequest> CreateSdoDownloadRequests(ReadOnlyCollection<CanOpenParameterMappingBase> mappings, IParameterAccess parameterAccess)
        {
            var requests = new List<TransactionRequest>();

            foreach (var mapping in mappings)
            {
                // Every mapping must be an SdoParameterMappingBase, such as those from
                // CanOpenParameterMappingClassifier.SdoParameterMappings; any other mapping throws
                // InvalidCastException.
                SdoParameterMappingBase sdoMapping = (SdoParameterMappingBase)mapping;
                // The value to write is fetched through GetValue at the moment the request is
                // built.
                CanOpenSdoDownloadRequest request = new CanOpenSdoDownloadRequest(
                    mapping.Index,
                    mapping.SubIndex,
                    sdoMapping.GetValue(parameterAccess),
                    mapping.EncodedData,
                    (ushort)mapping.Length,
                    0)
                {
                    Id = Guid.NewGuid().ToString(),
                };
                requests.Add(request);
            }

            return requests;
        }
    }
}
