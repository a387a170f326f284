/*
 * Declares a second void callback contract with the same five-argument shape as
 * IDependencyImplementationFacade. Its members are grouped in raw and scaled pairs for percentage,
 * delay, input-range-dependent and output-range-dependent values, plus two simulation members.
 * Update_AOSubstituteValue_Value repeats the dependency facade's member of the same name and
 * signature. The simulation members here are spelled Ai and Ao, where the dependency facade uses
 * AI and AO, and C# treats these as different names.
 */
namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    using System.Collections.Generic;

    using SydaRio.DtmManager.Parameter.Model.Parameters;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

    using Telsarel.Dtm.Common.BusinessLogic;
    using Telsarel.Dtm.Act20cCM.Configuration;

    internal interface IScalingDependenciesFacade
    {
        void Update_AOSubstituteValue_Value(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void Update_AOSubstituteValue_ScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        /// <summary>
        /// Each Raw and Scaled pair is declared as two separate members with identical arguments,
        /// so an implementation receives no flag telling which of the pair was invoked other than
        /// the member itself.
        /// </summary>
        void UpdatePercentageRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void UpdatePercentageScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void UpdateDelayRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void UpdateDelayScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void UpdateInputRangeDependentRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void UpdateInputRangeDependentScaledValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        /// <summary>
        /// Unlike its neighbours, this member uses all-lowercase parameter names and is declared
        /// Scaled-before-Raw. Parameter names are not part of the signature, so callers using
        /// positional arguments are unaffected, but named-argument calls must use the names of
        /// whichever declaration they call through.
        /// </summary>
        void UpdateOutputRangeDependentScaledValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, ushort targetpropertyid, object state);

        void UpdateOutputRangeDependentRawValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void Update_AiSimulationValue_Value(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);

        void Update_AoSimulationValue_Value(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, ushort targetPropertyId, object state);
    }
}
