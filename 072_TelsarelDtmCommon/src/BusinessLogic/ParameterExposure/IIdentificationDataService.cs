using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// This interface is used to provide the identification data of a device.
    /// </summary>
    public interface IIdentificationDataService
    {
        /// <summary>
        /// Gets the ids of the parameters required to build the identification data.
        /// </summary>
        IEnumerable<string> RequiredParameters { get; }

        /// <summary>
        /// Gets the identification data from the given parameters.
        /// </summary>
        /// <param name="parameterAccess">The parameter access.</param>
        /// <returns>The identification data.</returns>
        IdentificationData GetIdentificationData(IParameterAccess parameterAccess);
    }
}
