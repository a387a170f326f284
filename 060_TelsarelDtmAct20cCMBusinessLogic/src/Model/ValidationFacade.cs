#region using

using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

#endregion

namespace Telsarel.Dtm.Act20cCM.BusinessLogic.Model
{
    /// <summary>
    /// Facade class for all business logic validations.
    /// </summary>
    internal class ValidationFacade : IValidationFacade
    {
        /// <summary>
        /// Validation function for a target parameter.
        /// </summary>
        /// <param name="referencingParameters">All relevant referencing parameters.</param>
        /// <param name="targetParameter">The target parameter.</param>
        private delegate string ValidationFunction(IEnumerable<ParameterCore> referencingParameters, ParameterCore targetParameter);


        /// <summary>
        /// Performs the actual checks; this facade only routes each parameter to the right check
        /// and records the result.
        /// </summary>
        private readonly IValidationImplementation _validationImplementation;



        /// <summary>
        /// Initializes a new instance of the <see cref="ValidationFacade"/> class.
        /// </summary>
        /// <param name="validationImplementation">The validation implementation.</param>
        public ValidationFacade(IValidationImplementation validationImplementation)
        {
            _validationImplementation = validationImplementation;
        }
        #region Public Methods

        #region IValidationFacade Members

        /// <summary>
        /// Validates the high high limit alarm level.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateHighHighLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo,
                                                    IList<ParameterCore> referencingParameters,
                                                    ParameterCore targetParameter, object state)
        {
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateHighHighLimitAlarmLevel);
        }

        /// <summary>
        /// Validates the high limit alarm level.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateHighLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo,
                                                IList<ParameterCore> referencingParameters,
                                                ParameterCore targetParameter, object state)
        {
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateHighLimitAlarmLevel);
        }

        /// <summary>
        /// Validates the low limit alarm level.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateLowLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo,
                                               IList<ParameterCore> referencingParameters,
                                               ParameterCore targetParameter, object state)
        {
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateLowLimitAlarmLevel);
        }

        /// <summary>
        /// Validates the low low limit alarm level.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateLowLowLimitAlarmLevel(PropertyChangedInfo propertyChangedInfo,
                                                  IList<ParameterCore> referencingParameters,
                                                  ParameterCore targetParameter, object state)
        {
            // Low low limit uses the generic integer min/max check, unlike high high, high and low
            // limits, which have checks of their own.
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateMinMaxValues<int>);
        }

        /// <summary>
        /// Validates the AO substitute value.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateAOSubstituteValue(PropertyChangedInfo propertyChangedInfo,
                                              IList<ParameterCore> referencingParameters,
                                              ParameterCore targetParameter, object state)
        {
            // Substitute value is checked only against the integer min/max bounds.
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateMinMaxValues<int>);
        }

        /// <summary>
        /// Validates the AI threshold value.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateAIThresholdValue(PropertyChangedInfo propertyChangedInfo,
                                             IList<ParameterCore> referencingParameters,
                                             ParameterCore targetParameter, object state)
        {
            // Threshold value is checked only against the integer min/max bounds.
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateMinMaxValues<int>);
        }

        /// <summary>
        /// Validates the fix min max values.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateFixMinMaxValues<T>(PropertyChangedInfo propertyChangedInfo,
                                               IList<ParameterCore> referencingParameters,
                                               ParameterCore targetParameter, object state) where T : IComparable
        {
            // T must match the value type of the target parameter's limits, since it is passed
            // straight to the min/max check.
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateMinMaxValues<T>);
        }

        /// <summary>
        /// Validates the device tag.
        /// </summary>
        /// <param name="propertyChangedInfo">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="referencingParameters">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="targetParameter">See <see cref="IValidationFacade"/> for details.</param>
        /// <param name="state">See <see cref="IValidationFacade"/> for details.</param>
        public void ValidateDeviceTag(PropertyChangedInfo propertyChangedInfo,
                                      IList<ParameterCore> referencingParameters,
                                      ParameterCore targetParameter, object state)
        {
            ValidateParameter(referencingParameters, targetParameter,
                              _validationImplementation.ValidateDeviceTag);
        }

        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Validates the target parameter with the given referencing parameters
        /// </summary>
        private static void ValidateParameter(IEnumerable<ParameterCore> referencingParameters,
                                              ParameterCore targetParameter,
                                              ValidationFunction validationFunction)
        {
            // A null or empty message means the value passed; any other text is the error to show.
            string errormessage = validationFunction(referencingParameters, targetParameter);
            bool success = string.IsNullOrEmpty(errormessage);
            // Validity and information text are always written together, so a passing check also
            // clears an earlier error message.
            targetParameter.SetProperty(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.IsValid, success);
            targetParameter.SetProperty(SydaRio.DtmManager.Parameter.Types.Core.PropertyIds.ValidationError, success ? null : new SydaRio.DtmManager.Globalization.ResourceToken(errormessage));
        }

        #endregion
    }
}
