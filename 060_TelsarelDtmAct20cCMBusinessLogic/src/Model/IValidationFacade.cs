/*
 * Declares void validation callbacks that take the same arguments as the update members elsewhere,
 * except for the ushort target property id. A validator is therefore told which parameter to check
 * but not which property of it, and since it returns nothing, any result must travel through its
 * arguments.
 */
namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    using System;
    using System.Collections.Generic;

    using SydaRio.DtmManager.Parameter.Model.Parameters;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    using Telsarel.Dtm.Common.BusinessLogic;
    using Telsarel.Dtm.Act20cCM.Configuration;

    internal interface IValidationFacade
    {
        void ValidateHighHighLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state);

        void ValidateHighLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state);

        void ValidateLowLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state);

        void ValidateLowLowLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state);

        void ValidateAOSubstituteValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state);

        void ValidateAIThresholdValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state);

        /// <summary>
        /// The IComparable constraint lets an implementation compare values of T with CompareTo;
        /// for example, 1.0.CompareTo(2.0) is negative. No parameter has type T, so C# cannot infer
        /// it, and every caller must supply the type argument explicitly.
        /// </summary>
        void ValidateFixMinMaxValues<T>(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
            where T : IComparable;

        void ValidateDeviceTag(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state);
    }

}
