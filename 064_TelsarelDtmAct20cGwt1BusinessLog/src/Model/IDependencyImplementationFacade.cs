using SydaRio.DtmManager.Parameter.Model.Parameters;
using System;
using System.Collections.Generic;
using Parameter = SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Model
{
    /// <summary>
    /// Defines the interface to be implemented by the generated parameter dependency logic.
    /// </summary>
    internal interface IDependencyImplementationFacade
    {
        /// <summary>
        /// Calculates the visible state of the <see cref="IPv4Address"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_IPv4Address_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the value of the <see cref="IPv4Address"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_IPv4Address_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the visible state of the <see cref="IPv4SubnetMask"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_IPv4SubnetMask_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the value of the <see cref="IPv4SubnetMask"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_IPv4SubnetMask_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the visible state of the <see cref="IPv4DefaultGateway"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_IPv4DefaultGateway_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the value of the <see cref="IPv4DefaultGateway"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_IPv4DefaultGateway_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the visible state of the <see cref="ActiveIPv4Address"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_ActiveIPv4Address_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the value of the <see cref="ActiveIPv4Address"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_ActiveIPv4Address_Value(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the visible state of the <see cref="ActiveIPv4SubnetMask"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_ActiveIPv4SubnetMask_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);

        /// <summary>
        /// Calculates the visible state of the <see cref="ActiveIPv4DefaultGateway"/> parameter.
        /// </summary>
        /// <param name="referencingparameters">
        /// The parameters referencing the calling parameter. The list will be empty for a deep calculation.
        /// </param>
        /// <param name="targetparameter">
        /// The parameter to be calculated. For a deep calculation this parameter is equal to 'callingParameter'.
        /// </param>
        /// <param name="targetpropertyid">
        /// The id of the parameter property to be calculated. For a deep calculation no particular property is
        /// preferred and 'PropertyId.Default' should be used.
        /// </param>
        /// <param name="state">The user state that was passed to the (Deep)Calculate method.</param>
        void Update_ActiveIPv4DefaultGateway_Visible(PropertyChangedInfo propertychangedinfo, IList<Parameter.ParameterCore> referencingparameters, Parameter.ParameterCore targetparameter, UInt16 targetpropertyid, Object state);
    }
}
