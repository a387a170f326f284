/*
 * Turns a parameter's value into display text for reports. GetParameterValue reads the value
 * property and swaps an integer for the matching enumeration entry when the parameter carries an
 * enum list. It then hands the result, with the parameter's display format string, to FormatValue,
 * which picks a conversion by the value's runtime type. Numbers and dates use the display format
 * with invariant culture, so the output does not depend on the current UI culture.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.ParameterExposure
{
#region Using Directives

using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
using SydaRio.DtmManager.Parameter.Types.Core;

#endregion Using Directives

public static class DtmManagerHelperMethods
{
    private const ushort DisplayPropertyId = 6;
    private const ushort ValuePropertyId = 14;
    private const ushort EnumListPropertyId = 17;

    private static readonly CultureInfo CultureInfo = CultureInfo.InvariantCulture;

    public static string GetParameterValue(ParameterCore parameter)
    {
        // A parameter without a value property, or with a null value, yields an empty string
        // rather than an exception.
        if (!parameter.HasProperty(ValuePropertyId))
        {
            return string.Empty;
        }

        var value = parameter.GetProperty<object>(ValuePropertyId);
        if (value == null)
        {
            return string.Empty;
        }

        var displayFormat = GetParameterDisplayFormat(parameter);

        // Only boxed int values are looked up; if no entry has a matching Value, the number falls
        // through and is formatted with the display format instead.
        if (value is int && parameter.HasProperty(EnumListPropertyId))
        {
            var valueAsInt = (int)value;
            var enumerationEntries = parameter.GetProperty<IEnumerable<EnumerationEntry>>(EnumListPropertyId);
            var enumerationEntry = enumerationEntries.FirstOrDefault(it => it.Value == valueAsInt);

            if (enumerationEntry != null)
            {
                value = enumerationEntry;
            }
        }

        var parameterValue = FormatValue(value, displayFormat);

        return parameterValue;
    }

    /// <summary>
    /// Values of any type not tested below produce an empty string.
    /// </summary>
    private static string FormatValue(object value, string displayFormat)
    {
        var parameterValue = string.Empty;

        if (value is bool b)
        {
            parameterValue = b.ToString(CultureInfo);
        }
        else if (value is byte byteValue)
        {
            parameterValue = byteValue.ToString(displayFormat, CultureInfo);
        }
        else if (value is System.DateTime d)
        {
            parameterValue = d.ToString(displayFormat, CultureInfo);
        }
        else if (value is double doubleValue)
        {
            parameterValue = doubleValue.ToString(displayFormat, CultureInfo);
        }
        else if (value is float @float)
        {
            parameterValue = @float.ToString(displayFormat, CultureInfo);
        }
        else if (value is int i)
        {
            // With an empty display format the general format applies, so 42 becomes "42"; a
            // format such as "X" would give "2A".
            parameterValue = i.ToString(displayFormat, CultureInfo);
        }
        else if (value is long lValue)
        {
            parameterValue = lValue.ToString(displayFormat, CultureInfo);
        }
        else if (value is string s)
        {
            parameterValue = s.ToString(CultureInfo);
        }
        else if (value is System.TimeSpan span)
        {
            // TimeSpan ignores the display format and uses its default form, e.g. 90 seconds gives
            // "00:01:30".
            parameterValue = span.ToString();
        }
        else if (value is uint uintValue)
        {
            parameterValue = uintValue.ToString(displayFormat, CultureInfo);
        }
        else if (value is ulong value1)
        {
            parameterValue = value1.ToString(displayFormat, CultureInfo);
        }
        else if (value is BitArray array)
        {
            // Bits are written from index 0 upward, so bits true, false, true give "101".
            for (var j = 0; j < array.Count; j++)
            {
                var bitValue = array.Get(j);
                parameterValue += bitValue ? "1" : "0";
            }
        }
        else if (value is byte[] bytes)
        {
            foreach (var toConvert in bytes)
            {
                // Each byte becomes lowercase hex without zero padding, followed by a space: bytes
                // 0x0A and 0xFF give "a ff ".
                parameterValue = parameterValue + System.Convert.ToString(toConvert, 16) + " ";
            }
        }
        else if (value is EnumerationEntry enumerationEntry)
        {
            parameterValue = TranslateToken(enumerationEntry.Caption);
        }

        return parameterValue;
    }

    private static string GetParameterDisplayFormat(ParameterCore parameter)
    {
        var displayFormat = string.Empty;

        if (parameter.HasProperty(DisplayPropertyId))
        {
            displayFormat = parameter.GetProperty<string>(DisplayPropertyId);
        }

        return displayFormat;
    }

    private static string TranslateToken(SydaRio.DtmManager.Globalization.ResourceToken token)
    {
        return token.ConstantValue;
    }
}
}
