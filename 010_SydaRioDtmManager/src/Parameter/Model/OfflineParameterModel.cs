namespace SydaRio.DtmManager.Parameter.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Exceptions;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
    using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Parameter.Types.Offline;

    /// <summary>
    /// Parameter and ParameterGroup modell related to the offline parameter model.
    /// </summary>
    public abstract class OfflineParameterModel : ParameterModelCore
    {
        /// <summary>
        /// Initializes an instance of the OfflineParameterModel class.
        /// TypeContext is hard coded to OfflineTypeContext.
        /// </summary>
        protected OfflineParameterModel()
            : base(new OfflineTypeContext(), ValueSource.Unspecified)
        {
        }

        /// <summary>
        /// Initializes an instance of the OfflineParameterModel class.
        /// </summary>
        /// <param name="typeContext">TypeContext with the list of all supported parameter
        /// types and the corresponding attributes.</param>
        protected OfflineParameterModel(ITypeContext typeContext)
            : base(typeContext, ValueSource.Unspecified)
        {
        }

        /// <summary>
        /// Adds an offline parameter of type enumeration. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="entries">The entries of the enumeration.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added enumeration offline parameter.
        /// </returns>
        public EnumerationOfflineParameter AddEnumParameter(
            string id,
            ResourceToken label,
            IEnumerable<EnumerationEntry> entries,
            EnumerationEntry value,
            ResourceToken unit,
            bool editable)
        {
            // The null check must come before AddParameter, so a missing default value is rejected
            // before any parameter is registered under this id. Otherwise the model would keep a
            // half-built entry that has no default and no group.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The cast relies on AddParameter returning an instance of the type matching
            // ParameterTypeId. Asking for one type id and casting to a different parameter class
            // fails with an InvalidCastException, and that happens after the id has been handed to
            // ParameterAccess.
            var parameter = (EnumerationOfflineParameter)ParameterAccess.AddParameter(id, EnumerationOfflineParameter.ParameterTypeId);
            // The entries are copied into a new list, so later changes to the caller's sequence do
            // not change the choices the parameter offers. A null sequence makes the List
            // constructor throw at this point, after the parameter was already added.
            parameter.Entries = new List<EnumerationEntry>(entries);
            // Only the entry's Value is stored as the default, not the entry object. Resetting to
            // defaults therefore restores that value, whether or not the same entry object is
            // among the copied entries.
            parameter.DefaultValue = value.Value;

            // The shared properties are set before the parameter joins the default group. Anything
            // that reads the group afterwards then sees the label, unit, access flag and validity
            // already in place.
            SetBaseProperties(parameter, label, unit, editable);

            // Every parameter built by these helpers ends up in the default group. A caller that
            // wants a different grouping has to rearrange it after the Add call returns.
            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type boolean. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added boolean offline parameter.
        /// </returns>
        public BoolOfflineParameter AddBoolParameter(
            string id,
            ResourceToken label,
            bool value,
            ResourceToken unit,
            bool editable)
        {
            // Same sequence as the other Add methods: register under the id, set the default, set
            // the common properties, then add to the default group.
            var parameter = (BoolOfflineParameter)ParameterAccess.AddParameter(id, BoolOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type int. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added int offline parameter.
        /// </returns>
        public IntOfflineParameter AddIntParameter(
            string id,
            ResourceToken label,
            int value,
            ResourceToken unit,
            bool editable)
        {
            // The int parameter is built the same way as the others; only the type id, the default
            // and the range differ.
            var parameter = (IntOfflineParameter)ParameterAccess.AddParameter(id, IntOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is the whole int domain, so this method never narrows the allowed values.
            // A tighter range has to be set on the returned parameter.
            parameter.MaximumValue = int.MaxValue;
            parameter.MinimumValue = int.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type double. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added double offline parameter.
        /// </returns>
        public DoubleOfflineParameter AddDoubleParameter(
            string id,
            ResourceToken label,
            double value,
            ResourceToken unit,
            bool editable)
        {
            // The double parameter is built the same way as the other Add methods.
            var parameter = (DoubleOfflineParameter)ParameterAccess.AddParameter(id, DoubleOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The limits are the largest finite doubles, from double.MinValue to double.MaxValue.
            // Infinities and NaN fall outside these bounds.
            parameter.MaximumValue = double.MaxValue;
            parameter.MinimumValue = double.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type string. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added string offline parameter.
        /// </returns>
        public StringOfflineParameter AddStringParameter(
            string id,
            ResourceToken label,
            string value,
            ResourceToken unit,
            bool editable)
        {
            // The string parameter is built the same way as the other Add methods.
            var parameter = (StringOfflineParameter)ParameterAccess.AddParameter(id, StringOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The length limits run from 0 to uint.MaxValue, so empty strings are within range. A
            // null default is stored exactly as given, without any check.
            parameter.MaximumLength = uint.MaxValue;
            parameter.MinimumLength = 0;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type float. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added float offline parameter.
        /// </returns>
        public FloatOfflineParameter AddFloatParameter(
            string id,
            ResourceToken label,
            float value,
            ResourceToken unit,
            bool editable)
        {
            // The float parameter is built the same way as the other Add methods.
            var parameter = (FloatOfflineParameter)ParameterAccess.AddParameter(id, FloatOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The limits are the largest finite floats. A caller that needs narrower bounds sets
            // them on the returned parameter.
            parameter.MaximumValue = float.MaxValue;
            parameter.MinimumValue = float.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type byte. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added byte offline parameter.
        /// </returns>
        public ByteOfflineParameter AddByteParameter(
            string id,
            ResourceToken label,
            byte value,
            ResourceToken unit,
            bool editable)
        {
            // The byte parameter is built the same way as the other Add methods.
            var parameter = (ByteOfflineParameter)ParameterAccess.AddParameter(id, ByteOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range covers every byte value, from 0 to 255. Any byte default passed in is
            // therefore within range.
            parameter.MaximumValue = byte.MaxValue;
            parameter.MinimumValue = byte.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type long. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added long offline parameter.
        /// </returns>
        public LongOfflineParameter AddLongParameter(
            string id,
            ResourceToken label,
            long value,
            ResourceToken unit,
            bool editable)
        {
            // The long parameter is built the same way as the other Add methods.
            var parameter = (LongOfflineParameter)ParameterAccess.AddParameter(id, LongOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is the full long domain, from long.MinValue to long.MaxValue.
            parameter.MaximumValue = long.MaxValue;
            parameter.MinimumValue = long.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type uint. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added uint offline parameter.
        /// </returns>
        public UIntOfflineParameter AddUIntParameter(
            string id,
            ResourceToken label,
            uint value,
            ResourceToken unit,
            bool editable)
        {
            // The uint parameter is built the same way as the other Add methods.
            var parameter = (UIntOfflineParameter)ParameterAccess.AddParameter(id, UIntOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is 0 to uint.MaxValue, the whole uint domain.
            parameter.MaximumValue = uint.MaxValue;
            parameter.MinimumValue = uint.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type ulong. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added ulong offline parameter.
        /// </returns>
        public ULongOfflineParameter AddULongParameter(
            string id,
            ResourceToken label,
            ulong value,
            ResourceToken unit,
            bool editable)
        {
            // The ulong parameter is built the same way as the other Add methods.
            var parameter = (ULongOfflineParameter)ParameterAccess.AddParameter(id, ULongOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is 0 to ulong.MaxValue, the whole ulong domain.
            parameter.MaximumValue = ulong.MaxValue;
            parameter.MinimumValue = ulong.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type date time. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added date time offline parameter.
        /// </returns>
        public DateTimeOfflineParameter AddDateTimeParameter(
            string id,
            ResourceToken label,
            DateTime value,
            ResourceToken unit,
            bool editable)
        {
            // The date time parameter is built the same way as the other Add methods.
            var parameter = (DateTimeOfflineParameter)ParameterAccess.AddParameter(id, DateTimeOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range spans every DateTime value. The Kind of the default value is left as the
            // caller gave it.
            parameter.MaximumValue = DateTime.MaxValue;
            parameter.MinimumValue = DateTime.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type time span. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added time span offline parameter.
        /// </returns>
        public TimeSpanOfflineParameter AddTimeSpanParameter(
            string id,
            ResourceToken label,
            TimeSpan value,
            ResourceToken unit,
            bool editable)
        {
            // The time span parameter is built the same way as the other Add methods.
            var parameter = (TimeSpanOfflineParameter)ParameterAccess.AddParameter(id, TimeSpanOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range spans every TimeSpan value, including negative durations.
            parameter.MaximumValue = TimeSpan.MaxValue;
            parameter.MinimumValue = TimeSpan.MinValue;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type binary byte array. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added binary byte array offline parameter.
        /// </returns>
        public BinaryByteArrayOfflineParameter AddBinaryByteArrayParameter(
            string id,
            ResourceToken label,
            byte[] value,
            ResourceToken unit,
            bool editable)
        {
            // The byte array is stored by reference with no length limits set. A null default is
            // not rejected here.
            var parameter = (BinaryByteArrayOfflineParameter)ParameterAccess.AddParameter(id, BinaryByteArrayOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an offline parameter of type binary bit array. Default id is the index in dependence
        /// of number of the parameter in the offline parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an offline parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <returns>
        /// The added binary bit array offline parameter.
        /// </returns>
        public BinaryBitArrayOfflineParameter AddBinaryBitArrayParameter(
            string id,
            ResourceToken label,
            BitArray value,
            ResourceToken unit,
            bool editable)
        {
            // The BitArray is stored by reference, so if the caller changes it later, that changes
            // this default too.
            var parameter = (BinaryBitArrayOfflineParameter)ParameterAccess.AddParameter(id, BinaryBitArrayOfflineParameter.ParameterTypeId);
            parameter.DefaultValue = value;

            SetBaseProperties(parameter, label, unit, editable);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// all parameters with default value set as current value
        /// </summary>
        protected void ApplyDefaultValues()
        {
            // Only parameters that are OfflineValueParameter take part. Every other IParameter in
            // AllParameters is skipped without any error, and an empty model does nothing.
            foreach (IParameter param in ParameterAccess.AllParameters)
            {
                OfflineValueParameter valueParam = param as OfflineValueParameter;

                if (valueParam != null)
                {
                    // Each value parameter resets itself from its own DefaultValue. Calling this
                    // twice in a row leaves the same values as calling it once.
                    valueParam.ApplyDefaultValue();
                }
            }
        }

        /// <summary>
        /// Sets the common members of IOfflineParameter
        /// </summary>
        /// <param name="parameter"> IOfflineParameter parameter</param>
        /// <param name="label"> label</param>
        /// <param name="unit"> unit</param>
        /// <param name="editable"> editable</param>
        private void SetBaseProperties(OfflineParameter parameter, ResourceToken label, ResourceToken unit, bool editable)
        {
            // Each new parameter starts out valid, visible and without a validation error, so no
            // stale state from creation reaches the UI.
            parameter.Unit = unit;
            parameter.Label = label;
            parameter.IsEditable = editable;
            // A new parameter counts as valid before any validation has run on its default.
            parameter.IsValid = true;
            parameter.Description = C("");
            parameter.ValidationError = null;
            parameter.Visible = true;
        }
    }
}
