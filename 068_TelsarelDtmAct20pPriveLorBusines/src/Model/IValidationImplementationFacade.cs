using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

using System.Collections.Generic;

namespace Telsarel.Dtm.Act20pPriveLor.BusinessLogic.Model
{
    /// <summary>
    /// Interface for the parameter validation
    /// </summary>
    interface IValidationImplementationFacade
    {
        /// <summary>
        /// Validates Tag for Device Id
        /// </summary>
        void ValidateDeviceIdTag(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Validates User Reference Tag
        /// </summary>
        void ValidateUserReference(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Validates InputHigh Tag
        /// </summary>
        void ValidateInputHigh(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Validates InputLow Tag
        /// </summary>
        void ValidateInputLow(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Validates the Input1DampingFactor Tag
        /// </summary>
        void ValidateDampingFactor(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Validates NumberOfSamples Tag
        /// </summary>
        void ValidateNumberOfSamples(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Validates OutputHigh Tag
        /// </summary>
        void ValidateOutputHigh(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Validates OutputLow Tag
        /// </summary>
        void ValidateOutputLow(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// AlarmTripDelay
        /// </summary>
        void ValidateAlarmTripDelay(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// AlarmResetDelay
        /// </summary>
        void ValidateAlarmResetDelay(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// Hysteresis
        /// </summary>
        void ValidateAlarmHysteresis(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// AlarmTrip
        /// </summary>
        void ValidateAlarmTrip(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        ///AlarmHigh
        /// </summary>
        void ValidateAlarmHigh(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// AlarmLow
        /// </summary>
        void ValidateAlarmLow(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// OutputHighClamp
        /// </summary>
        void ValidateOutputHighClamp(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// OutputLowClamp
        /// </summary>
        void ValidateOutputLowClamp(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);

        /// <summary>
        /// UserDefinedTransferFunctionInputArray
        /// </summary>
        void ValidateUserDefinedTransferFunctionInputArray(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);


        /// <summary>
        /// UserDefinedTransferFunctionOutputArray
        /// </summary>
        void ValidateUserDefinedTransferFunctionOutputArray(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter, object state);
    }
}
