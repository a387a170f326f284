/*
 * Translates this library's ParameterDefinition objects into parameters of the platform's online
 * and offline parameter models. Each public AddParameter switches on the definition's
 * ParameterType and casts the definition to the matching generic or enum definition type. It then
 * hands the definition to a private typed helper, which unpacks its fields and calls the model's
 * own typed add method, with label and unit wrapped by C. The online path forwards Editable,
 * Readable, Writable, a fixed true and IsDynamic; the offline path forwards only Editable. Each
 * call adds one parameter to the given model and returns it.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    using System;

    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model;
    using SydaRio.DtmManager.Parameter.Types.Offline;
    using SydaRio.DtmManager.Parameter.Types.Online;

    /// <summary>
    /// Holds no state; only the two AddParameter overloads are public, and each private typed
    /// helper is reached through one of them.
    /// </summary>
    public static class ParameterModelExtensionMethods
    {
        /// <summary>
        /// Dispatch follows the ParameterType value the definition reports, not its runtime class.
        /// The parameter the model creates is returned so that OnlineDataset can set Description
        /// and Visible on it afterwards.
        /// </summary>
        public static OnlineValueParameter AddParameter(this OnlineParameterModel model, ParameterDefinition parameterDefinition)
        {
            // A null definition is rejected here, before ParameterType is read, because reading it
            // would otherwise throw a NullReferenceException.
            if (parameterDefinition == null)
            {
                throw new ArgumentNullException("parameterDefinition");
            }

            // Each case casts to the definition class tied to that ParameterType. A definition
            // whose ParameterType disagrees with its class, such as Int reported by a
            // ValueParameterDefinition<long>, fails with InvalidCastException and is not
            // converted.
            switch (parameterDefinition.ParameterType)
            {
                // Enumeration is the only case whose definition is not a
                // ValueParameterDefinition<T>; its helper also forwards the definition's enum
                // entries.
                case ParameterType.Enumeration:
                    return model.AddEnumParameter((EnumParameterDefinition)parameterDefinition);
                case ParameterType.Bool:
                    return model.AddBoolParameter((ValueParameterDefinition<bool>)parameterDefinition);
                case ParameterType.UInt:
                    return model.AddUIntParameter((ValueParameterDefinition<uint>)parameterDefinition);
                case ParameterType.Int:
                    return model.AddIntParameter((ValueParameterDefinition<int>)parameterDefinition);
                case ParameterType.ULong:
                    return model.AddULongParameter((ValueParameterDefinition<ulong>)parameterDefinition);
                case ParameterType.Long:
                    return model.AddLongParameter((ValueParameterDefinition<long>)parameterDefinition);
                case ParameterType.String:
                    return model.AddStringParameter((ValueParameterDefinition<string>)parameterDefinition);
                case ParameterType.DateTime:
                    return model.AddDateTimeParameter((ValueParameterDefinition<DateTime>)parameterDefinition);
                case ParameterType.TimeSpan:
                    return model.AddTimeSpanParameter((ValueParameterDefinition<TimeSpan>)parameterDefinition);
                case ParameterType.Byte:
                    return model.AddByteParameter((ValueParameterDefinition<byte>)parameterDefinition);
                // BitArray and byte array definitions go through the same path as the scalar
                // types; no length or content check is made here.
                case ParameterType.BinaryBitArray:
                    return model.AddBinaryBitArrayParameter((ValueParameterDefinition<System.Collections.BitArray>)parameterDefinition);
                case ParameterType.BinaryByteArray:
                    return model.AddBinaryByteArrayParameter((ValueParameterDefinition<byte[]>)parameterDefinition);
                case ParameterType.Float:
                    return model.AddFloatParameter((ValueParameterDefinition<float>)parameterDefinition);
                case ParameterType.Double:
                    return model.AddDoubleParameter((ValueParameterDefinition<double>)parameterDefinition);
                // Any ParameterType value without a case above ends in
                // ArgumentOutOfRangeException. A newly supported type needs a case here, a case in
                // the offline switch, and typed helpers for both models.
                default:
                    throw new ArgumentOutOfRangeException("parameterDefinition", "ParameterType is not implemented.");
            }
        }

        /// <summary>
        /// Offline counterpart with the same cases and casts. OfflineDataset sets Description and
        /// Visible on the OfflineValueParameter it returns.
        /// </summary>
        public static OfflineValueParameter AddParameter(this OfflineParameterModel model, ParameterDefinition parameterDefinition)
        {
            if (parameterDefinition == null)
            {
                throw new ArgumentNullException("parameterDefinition");
            }

            // Cases match the online switch one for one, so both models accept exactly the same
            // parameter types.
            switch (parameterDefinition.ParameterType)
            {
                case ParameterType.Enumeration:
                    return model.AddEnumParameter((EnumParameterDefinition)parameterDefinition);
                case ParameterType.Bool:
                    return model.AddBoolParameter((ValueParameterDefinition<bool>)parameterDefinition);
                case ParameterType.UInt:
                    return model.AddUIntParameter((ValueParameterDefinition<uint>)parameterDefinition);
                case ParameterType.Int:
                    return model.AddIntParameter((ValueParameterDefinition<int>)parameterDefinition);
                case ParameterType.ULong:
                    return model.AddULongParameter((ValueParameterDefinition<ulong>)parameterDefinition);
                case ParameterType.Long:
                    return model.AddLongParameter((ValueParameterDefinition<long>)parameterDefinition);
                case ParameterType.String:
                    return model.AddStringParameter((ValueParameterDefinition<string>)parameterDefinition);
                case ParameterType.DateTime:
                    return model.AddDateTimeParameter((ValueParameterDefinition<DateTime>)parameterDefinition);
                case ParameterType.TimeSpan:
                    return model.AddTimeSpanParameter((ValueParameterDefinition<TimeSpan>)parameterDefinition);
                case ParameterType.Byte:
                    return model.AddByteParameter((ValueParameterDefinition<byte>)parameterDefinition);
                case ParameterType.BinaryBitArray:
                    return model.AddBinaryBitArrayParameter((ValueParameterDefinition<System.Collections.BitArray>)parameterDefinition);
                case ParameterType.BinaryByteArray:
                    return model.AddBinaryByteArrayParameter((ValueParameterDefinition<byte[]>)parameterDefinition);
                case ParameterType.Float:
                    return model.AddFloatParameter((ValueParameterDefinition<float>)parameterDefinition);
                case ParameterType.Double:
                    return model.AddDoubleParameter((ValueParameterDefinition<double>)parameterDefinition);
                // Same failure as in the online overload when a ParameterType has no case.
                default:
                    throw new ArgumentOutOfRangeException("parameterDefinition", "ParameterType is not implemented.");
            }
        }

        /// <summary>
        /// Shares its name with the model's own method but takes a single definition. The call
        /// inside passes nine arguments, so it reaches the model's method and not this helper. Id
        /// and DefaultValue are passed unchanged, Label and Unit go through C, and the eighth
        /// argument is true whatever the definition holds.
        /// </summary>
        private static OnlineValueParameter AddBoolParameter(this OnlineParameterModel model, ValueParameterDefinition<bool> parameterDefinition)
        {
            return model.AddBoolParameter(
                                  parameterDefinition.Id, 
                                  C(parameterDefinition.Label), 
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Passes only five values. Readable, Writable and IsDynamic on the definition are ignored,
        /// so definitions that differ only in those flags produce identical offline calls.
        /// </summary>
        private static OfflineValueParameter AddBoolParameter(this OfflineParameterModel model, ValueParameterDefinition<bool> parameterDefinition)
        {
            return model.AddBoolParameter(
                                  parameterDefinition.Id, 
                                  C(parameterDefinition.Label), 
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Example: Id "P", Label "Current", DefaultValue 5, Unit "mA", Editable true, Readable
        /// true, Writable false, IsDynamic false gives the model "P", C("Current"), 5, C("mA"),
        /// true, true, false, true, false.
        /// </summary>
        private static OnlineValueParameter AddIntParameter(this OnlineParameterModel model, ValueParameterDefinition<int> parameterDefinition)
        {
            return model.AddIntParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// For the same example definition the offline model receives only "P", C("Current"), 5,
        /// C("mA"), true; the remaining flags are dropped.
        /// </summary>
        private static OfflineValueParameter AddIntParameter(this OfflineParameterModel model, ValueParameterDefinition<int> parameterDefinition)
        {
            return model.AddIntParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Same nine-argument forwarding as the int helper. The default arrives already typed as
        /// uint through the cast in AddParameter, so no numeric conversion happens here.
        /// </summary>
        private static OnlineValueParameter AddUIntParameter(this OnlineParameterModel model, ValueParameterDefinition<uint> parameterDefinition)
        {
            return model.AddUIntParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline uint variant; it forwards Id, wrapped Label, default, wrapped Unit and Editable.
        /// </summary>
        private static OfflineValueParameter AddUIntParameter(this OfflineParameterModel model, ValueParameterDefinition<uint> parameterDefinition)
        {
            return model.AddUIntParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Forwards a long default with the full online flag set, including the fixed true before
        /// IsDynamic.
        /// </summary>
        private static OnlineValueParameter AddLongParameter(this OnlineParameterModel model, ValueParameterDefinition<long> parameterDefinition)
        {
            return model.AddLongParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline long variant; Readable, Writable and IsDynamic are not passed on.
        /// </summary>
        private static OfflineValueParameter AddLongParameter(this OfflineParameterModel model, ValueParameterDefinition<long> parameterDefinition)
        {
            return model.AddLongParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Forwards a ulong default unchanged along with the online access flags and IsDynamic.
        /// </summary>
        private static OnlineValueParameter AddULongParameter(this OnlineParameterModel model, ValueParameterDefinition<ulong> parameterDefinition)
        {
            return model.AddULongParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline ulong variant with the five-value argument list.
        /// </summary>
        private static OfflineValueParameter AddULongParameter(this OfflineParameterModel model, ValueParameterDefinition<ulong> parameterDefinition)
        {
            return model.AddULongParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// The default string is passed as the definition holds it, null included. Only Label and
        /// Unit are wrapped; the value itself is not treated as text to localize.
        /// </summary>
        private static OnlineValueParameter AddStringParameter(this OnlineParameterModel model, ValueParameterDefinition<string> parameterDefinition)
        {
            return model.AddStringParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline string variant; the default string is passed as held, and only Label and Unit
        /// are wrapped.
        /// </summary>
        private static OfflineValueParameter AddStringParameter(this OfflineParameterModel model, ValueParameterDefinition<string> parameterDefinition)
        {
            return model.AddStringParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Forwards a float default; the argument order matches the other online value helpers.
        /// </summary>
        private static OnlineValueParameter AddFloatParameter(this OnlineParameterModel model, ValueParameterDefinition<float> parameterDefinition)
        {
            return model.AddFloatParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline float variant with only Editable as a flag.
        /// </summary>
        private static OfflineValueParameter AddFloatParameter(this OfflineParameterModel model, ValueParameterDefinition<float> parameterDefinition)
        {
            return model.AddFloatParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Forwards a double default with Editable, Readable, Writable, the fixed true and
        /// IsDynamic.
        /// </summary>
        private static OnlineValueParameter AddDoubleParameter(this OnlineParameterModel model, ValueParameterDefinition<double> parameterDefinition)
        {
            return model.AddDoubleParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline double variant; the access flags beyond Editable are left out.
        /// </summary>
        private static OfflineValueParameter AddDoubleParameter(this OfflineParameterModel model, ValueParameterDefinition<double> parameterDefinition)
        {
            return model.AddDoubleParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Forwards a byte default with the full online argument list.
        /// </summary>
        private static OnlineValueParameter AddByteParameter(this OnlineParameterModel model, ValueParameterDefinition<byte> parameterDefinition)
        {
            return model.AddByteParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline byte variant with the five-value argument list.
        /// </summary>
        private static OfflineValueParameter AddByteParameter(this OfflineParameterModel model, ValueParameterDefinition<byte> parameterDefinition)
        {
            return model.AddByteParameter(
                                  parameterDefinition.Id, 
                                  C(parameterDefinition.Label), 
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// The default is the byte array held by the definition. Label and Unit are wrapped, and
        /// the online flags follow in the usual order.
        /// </summary>
        private static OnlineValueParameter AddBinaryByteArrayParameter(this OnlineParameterModel model, ValueParameterDefinition<byte[]> parameterDefinition)
        {
            return model.AddBinaryByteArrayParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline byte array variant; it passes the definition's array as default and Editable as
        /// the only flag.
        /// </summary>
        private static OfflineValueParameter AddBinaryByteArrayParameter(this OfflineParameterModel model, ValueParameterDefinition<byte[]> parameterDefinition)
        {
            return model.AddBinaryByteArrayParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// The default is the BitArray held by the definition, passed with the same online flags as
        /// the scalar helpers.
        /// </summary>
        private static OnlineValueParameter AddBinaryBitArrayParameter(this OnlineParameterModel model, ValueParameterDefinition<System.Collections.BitArray> parameterDefinition)
        {
            return model.AddBinaryBitArrayParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline BitArray variant with the five-value argument list.
        /// </summary>
        private static OfflineValueParameter AddBinaryBitArrayParameter(this OfflineParameterModel model, ValueParameterDefinition<System.Collections.BitArray> parameterDefinition)
        {
            return model.AddBinaryBitArrayParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Forwards a DateTime default as held, with no time zone adjustment made here.
        /// </summary>
        private static OnlineValueParameter AddDateTimeParameter(this OnlineParameterModel model, ValueParameterDefinition<DateTime> parameterDefinition)
        {
            return model.AddDateTimeParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline DateTime variant; Readable, Writable and IsDynamic are not passed on.
        /// </summary>
        private static OfflineValueParameter AddDateTimeParameter(this OfflineParameterModel model, ValueParameterDefinition<DateTime> parameterDefinition)
        {
            return model.AddDateTimeParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Forwards a TimeSpan default with the full online flag set.
        /// </summary>
        private static OnlineValueParameter AddTimeSpanParameter(this OnlineParameterModel model, ValueParameterDefinition<TimeSpan> parameterDefinition)
        {
            return model.AddTimeSpanParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline TimeSpan variant with only Editable as a flag.
        /// </summary>
        private static OfflineValueParameter AddTimeSpanParameter(this OfflineParameterModel model, ValueParameterDefinition<TimeSpan> parameterDefinition)
        {
            return model.AddTimeSpanParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// EnumEntries sits between Label and DefaultValue, so this argument order differs from the
        /// value helpers. The EnumerationOnlineParameter it returns is handed back by AddParameter
        /// as an OnlineValueParameter.
        /// </summary>
        private static EnumerationOnlineParameter AddEnumParameter(this OnlineParameterModel model, EnumParameterDefinition parameterDefinition)
        {
            return model.AddEnumParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.EnumEntries,
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable,
                                  parameterDefinition.Readable,
                                  parameterDefinition.Writable,
                                  true,
                                  parameterDefinition.IsDynamic);
        }

        /// <summary>
        /// Offline enum variant: it passes Id, wrapped Label, EnumEntries, default, wrapped Unit
        /// and Editable. AddParameter returns its result as an OfflineValueParameter.
        /// </summary>
        private static EnumerationOfflineParameter AddEnumParameter(this OfflineParameterModel model, EnumParameterDefinition parameterDefinition)
        {
            return model.AddEnumParameter(
                                  parameterDefinition.Id,
                                  C(parameterDefinition.Label),
                                  parameterDefinition.EnumEntries,
                                  parameterDefinition.DefaultValue,
                                  C(parameterDefinition.Unit),
                                  parameterDefinition.Editable);
        }

        /// <summary>
        /// Wraps each label and unit string in a new ResourceToken, creating a separate token on
        /// every call even for repeated text. Parameter ids are never wrapped and stay plain
        /// strings.
        /// </summary>
        private static ResourceToken C(string constantValue)
        {
            return new ResourceToken(constantValue);
        }
    }
}
