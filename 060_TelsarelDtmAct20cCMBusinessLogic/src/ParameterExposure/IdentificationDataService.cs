/*
 * Turns the device-tag parameter into identification data for the UI. The tag value is shown as a
 * label/value pair on the third line of the primary area, but only when the parameter is an online
 * parameter; otherwise an empty IdentificationData is returned.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using SydaRio.DtmManager.Parameter.Types.Core;
using SystemConstants = Telsarel.Dtm.Act20cCM.Shared.Definitions.ParameterIds;
using Telsarel.Dtm.Act20cCM.Shared.Resources;
using Telsarel.Dtm.Common.BusinessLogic.ParameterExposure;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.ParameterExposure
{
    /// <summary>
    /// Identification data service implementation.
    /// </summary>
    public class IdentificationDataService : IIdentificationDataService
    {
        /// <summary>
        /// The single id this service reads, listed for callers that make parameters available
        /// before calling GetIdentificationData.
        /// </summary>
        public IEnumerable<string> RequiredParameters { get; } = new[]
        {
            SystemConstants.DeviceTag
        };

        public IdentificationData GetIdentificationData(IParameterAccess parameterAccess)
        {
            var returnValue = new IdentificationData();

            // The explicit cast throws if the parameter is not a ParameterCore; a null result
            // fails the type check below, and empty data is returned.
            var parameterCore = (ParameterCore)(object)parameterAccess.GetParameter(SystemConstants.DeviceTag);

            if (parameterCore is SydaRio.DtmManager.Parameter.Types.Online.OnlineParameter)
            {
                var deviceTag = parameterCore.GetProperty<string>(PropertyIds.Value);
                returnValue.PrimaryAreaThirdLine = new KeyValuePair<string, string>(GeneratedResources.DeviceTag_Label, deviceTag);
            }

            return returnValue;
        }
    }
}
