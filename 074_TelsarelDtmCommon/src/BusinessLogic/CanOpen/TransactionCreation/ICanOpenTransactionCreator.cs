/*
 * Builds transaction requests from CANopen parameter mappings. Upload requests need only the
 * mappings, while download requests also take a parameter access, the same kind of object that
 * SdoParameterMapping.GetValue reads values from.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionCreation
{
    public interface ICanOpenTransactionCreator
    {
        IEnumerable<TransactionRequest> CreateSdoUploadRequests(ReadOnlyCollection<CanOpenParameterMappingBase> mappings);

        IEnumerable<TransactionRequest> CreateSdoDownloadRequests
            (ReadOnlyCollection<CanOpenParameterMappingBase> mappings, IParameterAccess parameterAccess);
    }
}
