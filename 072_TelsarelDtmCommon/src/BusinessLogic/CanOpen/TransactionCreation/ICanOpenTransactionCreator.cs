using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cynorix.Communication;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.BusinessLogic.CanOpen.ParameterMapping;

namespace Telsarel.Dtm.Common.BusinessLogic.CanOpen.TransactionCreation
{
    /// <summary>
    /// This interface describes the creation of CANopen transaction requests.
    /// </summary>
    public interface ICanOpenTransactionCreator
    {
        /// <summary>
        /// Creates the SDO upload requests for the given mappings.
        /// </summary>
        /// <param name="mappings">The parameter mappings to read.</param>
        /// <returns>The transaction requests.</returns>
        IEnumerable<TransactionRequest> CreateSdoUploadRequests(ReadOnlyCollection<CanOpenParameterMappingBase> mappings);

        /// <summary>
        /// Creates the SDO download requests for the given mappings.
        /// </summary>
        /// <param name="mappings">The parameter mappings to write.</param>
        /// <param name="parameterAccess">The parameter access providing the values.</param>
        /// <returns>The transaction requests.</returns>
        IEnumerable<TransactionRequest> CreateSdoDownloadRequests(ReadOnlyCollection<CanOpenParameterMappingBase> mappings, IParameterAccess parameterAccess);
    }
}
