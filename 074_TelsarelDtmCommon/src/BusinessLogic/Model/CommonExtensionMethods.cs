using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fdt;
using SydaRio.DtmManager.FdtIntegration;
using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
using Telsarel.Dtm.Common.Resources;

namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    /// <summary>
    /// Helpers for reading and writing parameter properties; property id 14 is the value property
    /// throughout.
    /// </summary>
    public static class CommonExtensionMethods
    {
        public static int? GetFunctionId(this IEnumerable<FunctionItemInfo> functions, ApplicationId applicationId)
        {
            // Returns null when no function is registered for the application.
            FunctionItemInfo functionNavigationInfo = functions.FirstOrDefault(info => info.ApplicationId == applicationId);
            return functionNavigationInfo == null ? (int?)null : functionNavigationInfo.FunctionId;
        }

        public static ParameterCore GetParameter(this IEnumerable<ParameterCore> parameters, string parameterId)
        {
            // Throws InvalidOperationException when no parameter has the id, unlike GetFunctionId
            // which returns null.
            return parameters.First(parameterCore => parameterCore.Id == parameterId);
        }

        /// <summary>
        /// Convenience method that makes it easier to get property (not paremeter) values from collections of parameters.
        /// E.g. A full parameter Id consists of a parameter ID and a property ID. You can get parameter value by specifying,
        /// both the parameter ID, and 14 as the property ID (since that is value property). So this convenience method provides
        /// a way of simply saying, get the IOA property from this particular parameter. (Since IOA is a parameter property itself)
        /// 
        /// As an example. Could write:
        ///     T returnValue = dataSet.GetPropertyValue("ParameterId", (ushort)14);
        ///     
        /// Instead you can write:
        ///     T returnValue = dataSet.GetParameterProperty("ParameterId", 14); - which is clearer/more declarative.
        ///     
        /// </summary>
        public static T GetParameterProperty<T>(this IEnumerable<ParameterCore> parameters, string parameterId, ushort propertyId)
        {
            return GetParameter(parameters, parameterId).GetProperty<T>(propertyId);
        }

        public static T GetParameterProperty<T>(this IParameterAccess parameterAccess, string parameterId, ushort propertyId)
        {
            // The cast to ParameterCore throws if the access returns a parameter of another type.
            return ((ParameterCore)parameterAccess.GetParameter(parameterId)).GetProperty<T>(propertyId);
        }

        public static T GetParameterValue<T>(this IEnumerable<ParameterCore> parameters, string parameterId)
        {
            // Same as GetParameterProperty with property id 14.
            return GetParameter(parameters, parameterId).GetProperty<T>((ushort)14);
        }

        public static T GetParameterValue<T>(this IParameterAccess parameterAccess, string parameterId)
        {
            return ((ParameterCore)parameterAccess.GetParameter(parameterId)).GetProperty<T>((ushort)14);
        }

        public static T GetValue<T>(this ParameterCore parameter)
        {
            return parameter.GetProperty<T>((ushort)14);
        }

        public static void SetParameterProperty<T>(this IParameterAccess parameterAccess, string parameterId, ushort propertyId, T newValue)
        {
            ((ParameterCore)parameterAccess.GetParameter(parameterId)).SetProperty(propertyId, newValue);
        }

        public static void SetParameterValue<T>(this IParameterAccess parameterAccess, string parameterId, T value)
        {
            ((ParameterCore)parameterAccess.GetParameter(parameterId)).SetProperty((ushort)14, value);
        }

        public static string ToYesNoString(this bool value)
        {
            // Returns the localised label, not the literal words yes or no.
            return !value ? Resources.UserInterfaceLabels.ScreenText_NoLabel : Resources.UserInterfaceLabels.ScreenText_YesLabel;
        }

        public static bool EqualTo(this float f1, float f2)
        {
            // float.Epsilon is the smallest positive float, so this is true only when the
            // difference is exactly zero; 0.1f and 0.1000001f compare unequal.
            return Math.Abs(f1 - f2) < float.Epsilon;
        }

        public static bool EqualTo<T>(this T val1, T val2)
        {
            // Throws NullReferenceException when val1 is null.
            if (val1.GetType().IsValueType)
            {
                return val1.Equals(val2);
            }

            // Reference types are equal when every instance field, public or not, is equal.
            return !DetailedCompare(val1, val2).Any();
        }

        public static List<Variance> DetailedCompare<T>(this T val1, T val2)
        {
            List<Variance> variances = new List<Variance>();
            // Fields declared on val1's runtime type and on each of its bases are read, including
            // inherited private fields.
            List<FieldInfo> fi = new List<FieldInfo>();
            for (Type type = val1.GetType(); type != null; type = type.BaseType)
            {
                fi.AddRange(type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            }
            foreach (FieldInfo f in fi)
            {
                Variance v = new Variance();
                v.Prop = f.Name;
                v.ValA = f.GetValue(val1);
                v.ValB = f.GetValue(val2);
                // Field values are compared with object.Equals, so nested reference fields compare
                // by their own Equals, usually reference identity.
                if (!Equals(v.ValA, v.ValB))
                {
                    variances.Add(v);
                }
            }
            return variances;
        }
    }

    /// <summary>
    /// One differing field found by DetailedCompare.
    /// </summary>
    public class Variance
    {
        /// <summary> Gets or sets the property with the variance. </summary>
        public string Prop { get; set; }

        /// <summary> Gets or sets the value of the property from the first object. </summary>
        public object ValA { get; set; }

        /// <summary> Gets or sets the value of the property from the second object. </summary>
        public object ValB { get; set; }

    }
}
