/*
 * Declares checks that return a string instead of acting through a state object. They take an
 * IEnumerable of referencing parameters, so the IList a facade receives can be passed straight in.
 * They receive no PropertyChangedInfo and no state.
 */
namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    using System;
    using System.Collections.Generic;
    using Telsarel.Dtm.Common.BusinessLogic;
    using Configuration;
    using SydaRio.DtmManager.Parameter.Model.Parameters;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    internal interface IValidationImplementation
    {
        string ValidateHighLimitAlarmLevel(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter);
        string ValidateHighHighLimitAlarmLevel(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter);
        string ValidateLowLimitAlarmLevel(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter);
        /// <summary>
        /// As with the facade's generic validator, T is never inferred because no argument has type
        /// T, and it must satisfy IComparable.
        /// </summary>
        string ValidateMinMaxValues<T>(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter) where T : IComparable;
        string ValidateDeviceTag(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter);
    }
}
