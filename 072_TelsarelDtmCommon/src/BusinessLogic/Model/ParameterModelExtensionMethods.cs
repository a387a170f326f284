/*
 * Extension methods that build a typed parameter from a ParameterDefinition inside an online or
 * offline parameter model, and that load or save an offline model through a dataset. Each public
 * AddParameter checks for null, switches on ParameterType, casts the definition to the matching
 * ValueParameterDefinition<T> or to EnumParameterDefinition, and hands it to a private helper that
 * calls the model's typed Add method. C wraps every label and unit in a ResourceToken before it
 * reaches the model. Load and Save walk every group returned by GetAllGroups, and Save can wrap
 * its writes in a dataset transaction.
 */
namespace Telsarel.Dtm.Common.BusinessLogic.Model
{
    using System;
    using System.Collections;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model;
    using SydaRio.DtmManager.Parameter.Types.Offline;
    using SydaRio.DtmManager.Parameter.Types.Online;

    /// <summary>
    /// The private helpers reuse the model's method names but take only two arguments, the model
    /// and a concrete definition type, so the cast in each switch case decides which overload runs.
    /// </summary>
    public static class ParameterModelExtensionMethods
    {
        /// <summary>
        /// Online overload that returns the parameter it creates. If a definition's runtime class
        /// does not match its ParameterType, for example ParameterType.Int on a
        /// ValueParameterDefinition&lt;long&gt;, the cast throws InvalidCastException before
        /// anything is added to the model.
        /// </summary>
        public static OnlineValueParameter AddParameter(this OnlineParameterModel model, ParameterDefinition parameterDefinition)
        {
            // The check comes before the switch, so a null definition gives ArgumentNullException
            // instead of a NullReferenceException when ParameterType is read.
            if (parameterDefinition == null)
            {
                throw new ArgumentNullException(nameof(parameterDefinition));
            }

            // Each ParameterType maps to exactly one helper. Enumeration is the only case that
            // casts to EnumParameterDefinition, because that path also needs EnumEntries.
            switch (parameterDefinition.ParameterType)
            {
                // The enum helper returns EnumerationOnlineParameter, which the switch returns
                // through the OnlineValueParameter return type.
                case ParameterType.Enumeration:
                    return AddEnumParameter(model, (EnumParameterDefinition)parameterDefinition);
                case ParameterType.BinaryByteArray:
                    return AddBinaryByteArrayParameter(model, (ValueParameterDefinition<byte[]>)parameterDefinition);
                case ParameterType.BinaryBitArray:
                    return AddBinaryBitArrayParameter(model, (ValueParameterDefinition<BitArray>)parameterDefinition);
                case ParameterType.Bool:
                    return AddBoolParameter(model, (ValueParameterDefinition<bool>)parameterDefinition);
                case ParameterType.Byte:
                    return AddByteParameter(model, (ValueParameterDefinition<byte>)parameterDefinition);
                case ParameterType.DateTime:
                    return AddDateTimeParameter(model, (ValueParameterDefinition<DateTime>)parameterDefinition);
                case ParameterType.Double:
                    return AddDoubleParameter(model, (ValueParameterDefinition<double>)parameterDefinition);
                case ParameterType.Float:
                    return AddFloatParameter(model, (ValueParameterDefinition<float>)parameterDefinition);
                case ParameterType.Int:
                    return AddIntParameter(model, (ValueParameterDefinition<int>)parameterDefinition);
                case ParameterType.Long:
                    return AddLongParameter(model, (ValueParameterDefinition<long>)parameterDefinition);
                case ParameterType.String:
                    return AddStringParameter(model, (ValueParameterDefinition<string>)parameterDefinition);
                case ParameterType.TimeSpan:
                    return AddTimeSpanParameter(model, (ValueParameterDefinition<TimeSpan>)parameterDefinition);
                case ParameterType.UInt:
                    return AddUIntParameter(model, (ValueParameterDefinition<uint>)parameterDefinition);
                case ParameterType.ULong:
                    return AddULongParameter(model, (ValueParameterDefinition<ulong>)parameterDefinition);

                // Any ParameterType value not listed above is rejected with
                // ArgumentOutOfRangeException naming parameterDefinition, and the model is left
                // untouched.
                default:
                    throw new ArgumentOutOfRangeException(nameof(parameterDefinition), "ParameterType is not implemented.");
            }
        }

        /// <summary>
        /// Offline counterpart of the online AddParameter, with the same null check, case list and
        /// casts; only the target model and the OfflineValueParameter result differ.
        /// </summary>
        public static OfflineValueParameter AddParameter(this OfflineParameterModel model, ParameterDefinition parameterDefinition)
        {
            if (parameterDefinition == null)
            {
                throw new ArgumentNullException(nameof(parameterDefinition));
            }

            switch (parameterDefinition.ParameterType)
            {
                case ParameterType.Enumeration:
                    // Returns EnumerationOfflineParameter through the OfflineValueParameter return
                    // type.
                    return AddEnumParameter(model, (EnumParameterDefinition)parameterDefinition);
                case ParameterType.BinaryByteArray:
                    return AddBinaryByteArrayParameter(model, (ValueParameterDefinition<byte[]>)parameterDefinition);
                case ParameterType.BinaryBitArray:
                    return AddBinaryBitArrayParameter(model, (ValueParameterDefinition<BitArray>)parameterDefinition);
                case ParameterType.Bool:
                    return AddBoolParameter(model, (ValueParameterDefinition<bool>)parameterDefinition);
                case ParameterType.Byte:
                    return AddByteParameter(model, (ValueParameterDefinition<byte>)parameterDefinition);
                case ParameterType.DateTime:
                    return AddDateTimeParameter(model, (ValueParameterDefinition<DateTime>)parameterDefinition);
                case ParameterType.Double:
                    return AddDoubleParameter(model, (ValueParameterDefinition<double>)parameterDefinition);
                case ParameterType.Float:
                    return AddFloatParameter(model, (ValueParameterDefinition<float>)parameterDefinition);
                case ParameterType.Int:
                    return AddIntParameter(model, (ValueParameterDefinition<int>)parameterDefinition);
                case ParameterType.Long:
                    return AddLongParameter(model, (ValueParameterDefinition<long>)parameterDefinition);
                case ParameterType.String:
                    return AddStringParameter(model, (ValueParameterDefinition<string>)parameterDefinition);
                case ParameterType.TimeSpan:
                    return AddTimeSpanParameter(model, (ValueParameterDefinition<TimeSpan>)parameterDefinition);
                case ParameterType.UInt:
                    return AddUIntParameter(model, (ValueParameterDefinition<uint>)parameterDefinition);
                case ParameterType.ULong:
                    return AddULongParameter(model, (ValueParameterDefinition<ulong>)parameterDefinition);

                // Same rejection as the online switch, so both models accept the same fourteen
                // ParameterType values.
                default:
                    throw new ArgumentOutOfRangeException(nameof(parameterDefinition), "ParameterType is not implemented.");
            }
        }

        /// <summary>
        /// Online helpers pass nine values: the id, the label and unit wrapped by C, the default
        /// value, the Editable, Readable and Writable flags, a literal true, and IsDynamic.
        /// </summary>
        private static OnlineValueParameter AddBoolParameter(this OnlineParameterModel model, ValueParameterDefinition<bool> parameterDefinition)
        {
            // This nine-argument call cannot bind to the two-argument helper around it, so it
            // reaches the model's AddBoolParameter and does not recurse. The eighth argument is
            // the literal true in every online helper, not a value taken from the definition.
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
        /// Offline helpers pass only five values: id, label, default, unit and Editable. The
        /// definition's Readable, Writable and IsDynamic are not used on the offline side.
        /// </summary>
        private static OfflineValueParameter AddBoolParameter(this OfflineParameterModel model, ValueParameterDefinition<bool> parameterDefinition)
        {
            // The five-argument call cannot bind to this two-argument helper, so it goes to the
            // offline model's own method.
            return model.AddBoolParameter(
                              parameterDefinition.Id,
                              C(parameterDefinition.Label),
                              parameterDefinition.DefaultValue,
                              C(parameterDefinition.Unit),
                              parameterDefinition.Editable);
        }

        /// <summary>
        /// Int and Byte are the only types whose helpers copy range limits from the definition;
        /// every other helper sets no bounds.
        /// </summary>
        private static OnlineValueParameter AddIntParameter(this OnlineParameterModel model, ValueParameterDefinition<int> parameterDefinition)
        {
            // The parameter is kept in a local variable so the bounds can be set on it before it
            // is returned.
            var parameter = model.AddIntParameter(
                                            parameterDefinition.Id,
                                            C(parameterDefinition.Label),
                                            parameterDefinition.DefaultValue,
                                            C(parameterDefinition.Unit),
                                            parameterDefinition.Editable,
                                            parameterDefinition.Readable,
                                            parameterDefinition.Writable,
                                            true,
                                            parameterDefinition.IsDynamic);

            // Each bound is copied only when its IsDefined flag is true. For example,
            // MaxValueIsDefined true with MaxValue 100 and MinValueIsDefined false gives
            // MaximumValue 100, while MinimumValue keeps whatever AddIntParameter gave it.
            if (parameterDefinition.MaxValueIsDefined)
            {
                parameter.MaximumValue = parameterDefinition.MaxValue;
            }

            // This is checked separately from the maximum, so a definition can set one bound, both
            // or neither.
            if (parameterDefinition.MinValueIsDefined)
            {
                parameter.MinimumValue = parameterDefinition.MinValue;
            }

            // The parameter is returned only after both bound checks, so the caller gets it with
            // the limits already applied.
            return parameter;
        }

        /// <summary>
        /// Offline Int helper: the five-argument offline call followed by the same optional copying
        /// of MaxValue and MinValue.
        /// </summary>
        private static OfflineValueParameter AddIntParameter(this OfflineParameterModel model, ValueParameterDefinition<int> parameterDefinition)
        {
            var parameter = model.AddIntParameter(
                              parameterDefinition.Id,
                              C(parameterDefinition.Label),
                              parameterDefinition.DefaultValue,
                              C(parameterDefinition.Unit),
                              parameterDefinition.Editable);

            // The same IsDefined gating as online; a definition with neither flag set adds a
            // parameter with no bounds written here.
            if (parameterDefinition.MaxValueIsDefined)
            {
                parameter.MaximumValue = parameterDefinition.MaxValue;
            }

            if (parameterDefinition.MinValueIsDefined)
            {
                parameter.MinimumValue = parameterDefinition.MinValue;
            }

            return parameter;
        }

        /// <summary>
        /// No bounds are copied for uint, unlike Int and Byte; only the nine online values are
        /// passed.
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
        /// Offline uint helper that passes the five offline values and copies no bounds.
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
        /// long values go through the nine-argument online call, and no range is applied here.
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
        /// Offline long helper that passes the five offline values with no bounds.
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
        /// ulong follows the same nine-argument online pattern, without bounds.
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
        /// Offline ulong helper that passes the five offline values with no bounds.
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
        /// The string default is passed exactly as the definition holds it, null included.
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
        /// Offline string helper that passes the same five values as the other offline helpers.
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
        /// The float and double helpers differ only in their value type, and neither copies bounds.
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
        /// Offline float helper that passes the five offline values.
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
        /// Online double helper using the same nine values as float.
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
        /// Offline double helper that passes the five offline values.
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
        /// Byte copies bounds like Int. A definition with MinValue 1 and MaxValue 10, both defined,
        /// gives a parameter with MinimumValue 1 and MaximumValue 10.
        /// </summary>
        private static OnlineValueParameter AddByteParameter(this OnlineParameterModel model, ValueParameterDefinition<byte> parameterDefinition)
        {
            var parameter = model.AddByteParameter(
                                parameterDefinition.Id,
                                C(parameterDefinition.Label),
                                parameterDefinition.DefaultValue,
                                C(parameterDefinition.Unit),
                                parameterDefinition.Editable,
                                parameterDefinition.Readable,
                                parameterDefinition.Writable,
                                true,
                                parameterDefinition.IsDynamic);

            if (parameterDefinition.MaxValueIsDefined)
            {
                parameter.MaximumValue = parameterDefinition.MaxValue;
            }

            if (parameterDefinition.MinValueIsDefined)
            {
                parameter.MinimumValue = parameterDefinition.MinValue;
            }

            return parameter;
        }

        /// <summary>
        /// Offline Byte helper with the same optional copying of both bounds.
        /// </summary>
        private static OfflineValueParameter AddByteParameter(this OfflineParameterModel model, ValueParameterDefinition<byte> parameterDefinition)
        {
            var parameter = model.AddByteParameter(
                              parameterDefinition.Id,
                              C(parameterDefinition.Label),
                              parameterDefinition.DefaultValue,
                              C(parameterDefinition.Unit),
                              parameterDefinition.Editable);

            if (parameterDefinition.MaxValueIsDefined)
            {
                parameter.MaximumValue = parameterDefinition.MaxValue;
            }

            if (parameterDefinition.MinValueIsDefined)
            {
                parameter.MinimumValue = parameterDefinition.MinValue;
            }

            return parameter;
        }

        /// <summary>
        /// The byte[] default is passed as the same array instance the definition holds; this
        /// method makes no copy of it.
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
        /// Offline byte array helper that passes the definition's array instance among the five
        /// offline values.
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
        /// The BitArray default is likewise passed as the definition's own instance, and this
        /// method does not copy it.
        /// </summary>
        private static OnlineValueParameter AddBinaryBitArrayParameter(this OnlineParameterModel model, ValueParameterDefinition<BitArray> parameterDefinition)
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
        /// Offline BitArray helper that passes the five offline values.
        /// </summary>
        private static OfflineValueParameter AddBinaryBitArrayParameter(this OfflineParameterModel model, ValueParameterDefinition<BitArray> parameterDefinition)
        {
            return model.AddBinaryBitArrayParameter(
                              parameterDefinition.Id,
                              C(parameterDefinition.Label),
                              parameterDefinition.DefaultValue,
                              C(parameterDefinition.Unit),
                              parameterDefinition.Editable);
        }

        /// <summary>
        /// DateTime and TimeSpan are structs, so their defaults reach the model as value copies.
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
        /// Offline DateTime helper that passes the five offline values.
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
        /// Online TimeSpan helper using the same nine values as the other online helpers.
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
        /// Offline TimeSpan helper that passes the five offline values.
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
        /// The enum helpers insert EnumEntries as the third argument, between the label and the
        /// default, so the online call takes ten values and returns the enumeration-specific
        /// parameter type.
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
        /// The offline enum helper passes six values: id, label, entries, default, unit and
        /// Editable.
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
        /// Wraps a plain string in a new ResourceToken. Every label and unit passes through here,
        /// so each parameter gets fresh token instances.
        /// </summary>
        private static ResourceToken C(string constantValue)
        {
            return new ResourceToken(constantValue);
        }

        /// <summary>
        /// Loads each group from the dataset with no transaction; an exception from one group stops
        /// the loop and leaves the earlier groups already loaded.
        /// </summary>
        public static void Load(this OfflineParameterModel model, Fdt.Frame.Storage.IDataset dataset)
        {
            // Groups are loaded one by one, in the order GetAllGroups returns them.
            foreach (var parameterGroup in model.GetAllGroups())
            {
                parameterGroup.Load(dataset);
            }
        }

        /// <summary>
        /// Writes every group to the dataset. When useTransaction is true, the writes sit between
        /// StartTransaction and CloseTransaction, and an exception still reaches the caller after
        /// the finally block runs.
        /// </summary>
        public static void Save(this OfflineParameterModel model, Fdt.Frame.Storage.IDataset dataset, bool useTransaction)
        {
            // Stays false unless the loop completes; the finally block reads it to choose the
            // argument for CloseTransaction.
            var saved = false;
            try
            {
                // When no transaction is used, nothing in this method undoes the groups that were
                // already saved if a later one throws.
                if (useTransaction)
                {
                    dataset.StartTransaction();
                }

                // Groups are saved one at a time in GetAllGroups order, so a failure leaves the
                // earlier groups written to the dataset.
                foreach (var parameterGroup in model.GetAllGroups())
                {
                    parameterGroup.Save(dataset);
                }

                // Set after the last group, so it is true only when every group's Save returned
                // normally.
                saved = true;
            }
            finally
            {
                // The transaction is closed with true only when the loop finished, and with false
                // when a Save threw part way through.
                if (useTransaction)
                {
                    dataset.CloseTransaction(saved);
                }
            }
        }
    }
}
