/*
 * Meets the IValidationFacade contract with validators that accept every value. Each public method
 * hands ValidateParameter a lambda that returns null, and ValidateParameter turns that result into
 * the target parameter's IsValid and ValidationError properties. Because no lambda reads its
 * arguments, the outcome is the same whatever the referencing parameters or the target's value
 * hold.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using System;

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    class DummyValidationFacade : IValidationFacade
	{
		/// <summary>
		/// The lambda returns null, which ValidateParameter reads as "no error", so the high-high
		/// alarm level always ends up marked valid.
		/// </summary>
		public void ValidateHighHighLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) => {
                return null;
            });
		}
        public void ValidateHighLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) =>
            {
              return null; 
            });
		}

		public void ValidateLowLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) => {
                return null;
            });
		}

		public void ValidateLowLowLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) =>
            {
                return null;
            });
		}

		/// <summary>
		/// As with the alarm levels, the null result marks the substitute value valid.
		/// </summary>
		public void ValidateAOSubstituteValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter)=>{
                return null; 
            });
		}

        public void ValidateAIThresholdValue(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) =>
            {
                return null; 
            });
		}

		public void ValidateFixMinMaxValues(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) =>
            {
                return null;
            });
		}

		/// <summary>
		/// The device tag gets the same treatment: the null result leaves it marked valid.
		/// </summary>
		public void ValidateDeviceTag(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state)
		{
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) =>
            {
                return null;
            });
		}

        /// <summary>
        /// Shared by every public validator: it runs the given check once and records the outcome
        /// on targetParameter. The target must not be null, because the first SetProperty call
        /// dereferences it.
        /// </summary>
        private static void ValidateParameter(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter, ValidationFunction validationFunction)
        {
            // The result is an error message. Null or empty means the value passed.
            var validationResult = validationFunction(referencingParameters, targetParameter);

            // IsValid is derived from the message. With a null or "" result it is true; a result
            // such as "Out of range" would make it false.
            targetParameter.SetProperty(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.IsValid, string.IsNullOrEmpty(validationResult));
            // The same string is passed as ValidationError, so here the value is always null.
            targetParameter.SetProperty(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.ValidationError,  validationResult);
        }

        /// <summary>
        /// Generic overload constrained to IComparable. Its body matches the non-generic
        /// ValidateFixMinMaxValues and never uses T.
        /// </summary>
        public void ValidateFixMinMaxValues<T>(PropertyChangedInfo propertyChangedInfo, IList<ParameterCore> referencingParameters, ParameterCore targetParameter, object state) where T : IComparable
        {
            ValidateParameter(referencingParameters, targetParameter, (parameters, parameter) =>
            {
                return null;
            });
        }

        /// <summary>
        /// Contract for checks passed to ValidateParameter: return null or an empty string for
        /// success, otherwise the error text.
        /// </summary>
        private delegate string ValidationFunction(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter);
	}
}
