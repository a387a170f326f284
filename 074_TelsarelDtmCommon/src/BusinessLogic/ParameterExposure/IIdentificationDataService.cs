/*
 * Builds identification data from a parameter access and a DTM component, and lists the parameter
 * ids it requires.
 */
using System.Collections.Generic;
using Cynorix.Dtm.CommonComponent.Contract;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    public interface IIdentificationDataService
    {
        IEnumerable<string> RequiredParameters { get; }

        IdentificationData GetIdentificationData (IParameterAccess parameterAccess, IDtmComponent dtmComponent);
    }
}
