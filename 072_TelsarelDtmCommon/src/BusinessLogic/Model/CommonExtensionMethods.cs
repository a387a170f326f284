// ReSharper disable once CheckNamespace
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
#region Using Directives

using System.Collections.Generic;
using System.Linq;

using Fdt;

using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;

#endregion Using Directives

public static partial class CommonExtensionMethods
{
    /// <summary>
    /// Property id read and written by every Value-oriented helper here; the Property variants take
    /// the id from the caller instead.
    /// </summary>
    private const ushort ValuePropertyId = 14;

    /// <summary>
    /// Uses First, so it throws InvalidOperationException when no parameter has a matching Id; ids
    /// are compared with ordinal string equality and the earliest match wins.
    /// </summary>
    public static ParameterCore GetParameter(this IEnumerable<ParameterCore> parameters, string parameterId)
    {
        return parameters.First(parameterCore => parameterCore.Id == parameterId);
    }

    public static T GetParameterValue<T>(this IEnumerable<ParameterCore> parameters, string parameterId)
    {
        return parameters.GetParameter(parameterId).GetProperty<T>(ValuePropertyId);
    }

    public static T GetParameterProperty<T>(this IEnumerable<ParameterCore> parameters, string parameterId, ushort propertyId)
    {
        return parameters.GetParameter(parameterId).GetProperty<T>(propertyId);
    }

    /// <summary>
    /// Assumes the parameter the access returns is a ParameterCore; any other implementation makes
    /// the cast throw InvalidCastException.
    /// </summary>
    public static T GetParameterValue<T>(this IParameterAccess parameterAccess, string parameterId)
    {
        return ((ParameterCore)parameterAccess.GetParameter(parameterId)).GetProperty<T>(ValuePropertyId);
    }

    public static T GetParameterProperty<T>(this IParameterAccess parameterAccess, string parameterId, ushort propertyId)
    {
        return ((ParameterCore)parameterAccess.GetParameter(parameterId)).GetProperty<T>(propertyId);
    }

    public static void SetParameterValue<T>(this IParameterAccess parameterAccess, string parameterId, T value)
    {
        ((ParameterCore)parameterAccess.GetParameter(parameterId)).SetProperty(ValuePropertyId, value);
    }

    public static void SetParameterProperty<T>(this IParameterAccess parameterAccess, string parameterId, ushort propertyId, T newValue)
    {
        ((ParameterCore)parameterAccess.GetParameter(parameterId)).SetProperty(propertyId, newValue);
    }

    /// <summary>
    /// Returns the function id that is stored in the application id.
    /// </summary>
    /// <param name="functions"> The functions.</param>
    /// <param name="applicationId"> The application id to look in.</param>
    /// <returns> The function id.</returns>
    public static int? GetFunctionId(this IEnumerable<FunctionItemInfo> functions, ApplicationId applicationId)
    {
        // FirstOrDefault yields null when no function carries this ApplicationId, so the caller
        // gets a null id rather than an exception.
        var functionInfo = functions.FirstOrDefault(info => info.ApplicationId == applicationId);
        return functionInfo?.FunctionId;
    }

    public static T GetValue<T>(this ParameterCore parameter)
    {
        return parameter.GetProperty<T>(ValuePropertyId);
    }

    public static FdtList<TAfter> ToFdtList<TBefore, TAfter>(this IEnumerable<TBefore> before)
        where TBefore : TAfter
        where TAfter : FdtDatatype<TAfter>
    {
        // A sequence that already is an FdtList of the target type is returned as the same
        // instance, so later changes to the result also change the input.
        var result = before as FdtList<TAfter>;

        if (result == null)
        {
            result = new FdtList<TAfter>();

            // Otherwise the items are copied into a new list; the TBefore : TAfter constraint lets
            // them be added without conversion.
            result.AddRange(before);
        }

        return result;
    }
}
}
