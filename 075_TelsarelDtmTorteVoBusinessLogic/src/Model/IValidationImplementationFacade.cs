using System;
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using Telsarel.Datatypes.Cbx;
using Telsarel.Dtm.Common.BusinessLogic.Model;
using Telsarel.Dtm.TorteVo.Shared.Definitions;
using Enumerations = Telsarel.Dtm.TorteVo.Shared.Definitions.Enumerations;

namespace Telsarel.Dtm.TorteVo.BusinessLogic.Model
{
    /// <summary>
    /// Interface containing all validation functions of this DTM.
    /// </summary>
    internal interface IValidationImplementationFacade
    {
        /// <summary>Validates the high value of the first alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm1High(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the hysteresis of the first alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm1Hysteresis(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the low value of the first alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm1Low(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the trip value of the first alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm1Trip(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the high value of the second alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm2High(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the hysteresis of the second alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm2Hysteresis(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the low value of the second alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm2Low(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the trip value of the second alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm2Trip(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the maximum potentiometer value of the pt100/t100pot2 sensors.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateMaxPotValue(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
                                 Object state);

        /// <summary>Validates the trip delay of the first alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm1TripDelay(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the reset delay of the first alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm1ResetDelay(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the trip delay of the second alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm2TripDelay(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the reset delay of the second alarm.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateAlarm2ResetDelay(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the values of the device id tag.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateDeviceIdTag(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);

        /// <summary>Validates the reference designation.</summary>
        /// <param name="propertychangedinfo">The info containing all parameter values and their validation status.</param>
        /// <param name="referencingparameters">The list of all parameter elements referencing the <paramref name="targetparameter"/>
        ///     in the parameter element parameter tree.</param>
        /// <param name="targetparameter">The modified parameter element.</param>
        /// <param name="state">User defined state passed to the validation function.</param>
        void ValidateUserReference(PropertyChangedInfo propertychangedinfo, IList<ParameterCore> referencingparameters, ParameterCore targetparameter,
            Object state);
    }
}
