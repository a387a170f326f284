/*
 * Declares a service that builds identification data from a parameter access object and keeps an
 * active device name through a setter and getter pair.
 */
namespace Telsarel.CBX200.Dtm.ParameterExposure
{
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
    using Telsarel.CBX200.Dtm.Shared;
    using IdentificationData = Telsarel.Dtm.Common.BusinessLogic.ParameterExposure.IdentificationData;

    /// <summary>
    /// The interface of the identification data service.
    /// </summary>
    public interface IIdentificationDataService
    {
        IdentificationData GetIdentificationData(IParameterAccess parameterAccess);

        void SetActiveDeviceName(string activeDeviceName);

        string GetActiveDeviceName();
    }
}
