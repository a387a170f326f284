/*
 * Declares three callback shapes for parameter dependencies. FilterAction takes a target
 * parameter, property id, value and state and returns an object. PostValidateAction and
 * ReferenceAction take the change info, referencing parameters, target and state and return
 * nothing; ReferenceAction also takes a target property id.
 */
using System.Collections.Generic;
using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;

namespace SydaRio.DtmManager.Parameter.Dependencies
{

    public delegate object FilterAction(
        ParameterCore targetParameter
        ,ushort propertyId
        ,object value
        ,object state
        );


    public delegate void PostValidateAction(
        PropertyChangedInfo propertyChangedInfo
        ,IList<ParameterCore> referencingParameters
        ,ParameterCore targetParameter
        ,object state
        );


    public delegate void ReferenceAction(
        PropertyChangedInfo propertyChangedInfo
        ,IList<ParameterCore> referencingParameters
        ,ParameterCore targetParameter
        ,ushort targetPropertyId
        ,object state
        );


}
