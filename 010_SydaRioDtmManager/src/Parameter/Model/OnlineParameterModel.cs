namespace SydaRio.DtmManager.Parameter.Model
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Exceptions;
    using SydaRio.DtmManager.Parameter.Model.Parameters.ParameterAccess;
    using SydaRio.DtmManager.Parameter.Model.ParameterGroups;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Parameter.Types.Online;

    /// <summary>
    /// Parameter and ParameterGroup modell related to the online parameter model.
    /// </summary>
    public abstract class OnlineParameterModel : ParameterModelCore
    {
        /// <summary>
        /// Initializes an instance of the OnlineParameterModel class.
        /// TypeContext is hard coded to OnlineTypeContext.
        /// </summary>
        protected OnlineParameterModel()
            : base(new OnlineTypeContext(), ValueSource.Unspecified)
        {
        }

        /// <summary>
        /// Initializes an instance of the OnlineParameterModel class.
        /// </summary>
        /// <param name="typeContext">TypeContext with the list of all supported parameter
        /// types and the corresponding attributes.</param>
        protected OnlineParameterModel(ITypeContext typeContext)
            : base(typeContext, ValueSource.Unspecified)
        {
        }

        /// <summary>
        /// Adds an online parameter of type enumeration. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="entries">The entries of the enumeration.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added enumeration online parameter.
        /// </returns>
        public EnumerationOnlineParameter AddEnumParameter(
            string id,
            ResourceToken label,
            IEnumerable<EnumerationEntry> entries,
            EnumerationEntry value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The null check runs before AddParameter, so a missing default value is rejected
            // before any parameter is registered under this id. Otherwise a parameter without a
            // default would stay in the model.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // The cast relies on AddParameter returning the class that belongs to
            // EnumerationOnlineParameter.ParameterTypeId. If the type id and the class differ, an
            // InvalidCastException is thrown after the id has already been registered.
            var parameter = (EnumerationOnlineParameter)ParameterAccess.AddParameter(id, EnumerationOnlineParameter.ParameterTypeId);
            // The entries are copied, so the caller's collection can change later without
            // affecting the parameter. A null sequence throws here, after the parameter is already
            // registered.
            parameter.Entries = new List<EnumerationEntry>(entries);
            // Only the entry's Value becomes the default. Resetting to defaults restores that
            // value, not the entry object.
            parameter.DefaultValue = value.Value;

            // All access flags are set before the parameter joins the default group. The group
            // then only ever holds parameters that are fully configured.
            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);
            
            // Every online parameter built here goes into the default group. Regrouping is up to
            // the caller after the Add call returns.
            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type boolean. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added boolean online parameter.
        /// </returns>
        public BoolOnlineParameter AddBoolParameter(
            string id,
            ResourceToken label,
            bool value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // Same sequence as the other online Add methods: register under the id, set the
            // default, set the common properties, then add to the default group.
            var parameter = (BoolOnlineParameter)ParameterAccess.AddParameter(id, BoolOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type int. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added int online parameter.
        /// </returns>
        public IntOnlineParameter AddIntParameter(
            string id,
            ResourceToken label,
            int value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The int parameter is built the same way as the other online Add methods.
            var parameter = (IntOnlineParameter)ParameterAccess.AddParameter(id, IntOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is the whole int domain. A device-specific limit has to be set on the
            // returned parameter.
            parameter.MaximumValue = int.MaxValue;
            parameter.MinimumValue = int.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type double. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added double online parameter.
        /// </returns>
        public DoubleOnlineParameter AddDoubleParameter(
            string id,
            ResourceToken label,
            double value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The double parameter is built the same way as the other online Add methods.
            var parameter = (DoubleOnlineParameter)ParameterAccess.AddParameter(id, DoubleOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The limits are the largest finite doubles, so infinities and NaN fall outside them.
            parameter.MaximumValue = double.MaxValue;
            parameter.MinimumValue = double.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type string. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added string online parameter.
        /// </returns>
        public StringOnlineParameter AddStringParameter(
            string id,
            ResourceToken label,
            string value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The string parameter is built the same way as the other online Add methods.
            var parameter = (StringOnlineParameter)ParameterAccess.AddParameter(id, StringOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The length limits are 0 to uint.MaxValue, so an empty string is within range. A null
            // default is stored unchecked.
            parameter.MaximumLength = uint.MaxValue;
            parameter.MinimumLength = 0;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type float. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added float online parameter.
        /// </returns>
        public FloatOnlineParameter AddFloatParameter(
            string id,
            ResourceToken label,
            float value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The float parameter is built the same way as the other online Add methods.
            var parameter = (FloatOnlineParameter)ParameterAccess.AddParameter(id, FloatOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The limits are the largest finite floats.
            parameter.MaximumValue = float.MaxValue;
            parameter.MinimumValue = float.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type byte. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added byte online parameter.
        /// </returns>
        public ByteOnlineParameter AddByteParameter(
            string id,
            ResourceToken label,
            byte value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The byte parameter is built the same way as the other online Add methods.
            var parameter = (ByteOnlineParameter)ParameterAccess.AddParameter(id, ByteOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The literals 255 and 0 are exactly byte.MaxValue and byte.MinValue, so every byte
            // default is within range.
            parameter.MaximumValue = 255;
            parameter.MinimumValue = 0;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type long. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added long online parameter.
        /// </returns>
        public LongOnlineParameter AddLongParameter(
            string id,
            ResourceToken label,
            long value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The long parameter is built the same way as the other online Add methods.
            var parameter = (LongOnlineParameter)ParameterAccess.AddParameter(id, LongOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is the full long domain.
            parameter.MaximumValue = long.MaxValue;
            parameter.MinimumValue = long.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type uint. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added uint online parameter.
        /// </returns>
        public UIntOnlineParameter AddUIntParameter(
            string id,
            ResourceToken label,
            uint value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The uint parameter is built the same way as the other online Add methods.
            var parameter = (UIntOnlineParameter)ParameterAccess.AddParameter(id, UIntOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is 0 to uint.MaxValue.
            parameter.MaximumValue = uint.MaxValue;
            parameter.MinimumValue = uint.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type ulong. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added ulong online parameter.
        /// </returns>
        public ULongOnlineParameter AddULongParameter(
            string id,
            ResourceToken label,
            ulong value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The ulong parameter is built the same way as the other online Add methods.
            var parameter = (ULongOnlineParameter)ParameterAccess.AddParameter(id, ULongOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range is 0 to ulong.MaxValue.
            parameter.MaximumValue = ulong.MaxValue;
            parameter.MinimumValue = ulong.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type date time. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added date time online parameter.
        /// </returns>
        public DateTimeOnlineParameter AddDateTimeParameter(
            string id,
            ResourceToken label,
            DateTime value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The date time parameter is built the same way as the other online Add methods.
            var parameter = (DateTimeOnlineParameter)ParameterAccess.AddParameter(id, DateTimeOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range spans every DateTime value. The Kind of the default is kept as the caller
            // gave it.
            parameter.MaximumValue = DateTime.MaxValue;
            parameter.MinimumValue = DateTime.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type time span. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added time span online parameter.
        /// </returns>
        public TimeSpanOnlineParameter AddTimeSpanParameter(
            string id,
            ResourceToken label,
            TimeSpan value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The time span parameter is built the same way as the other online Add methods.
            var parameter = (TimeSpanOnlineParameter)ParameterAccess.AddParameter(id, TimeSpanOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            // The range spans every TimeSpan value, including negative durations.
            parameter.MaximumValue = TimeSpan.MaxValue;
            parameter.MinimumValue = TimeSpan.MinValue;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);

            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type binary byte array. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added binary byte array online parameter.
        /// </returns>
        public BinaryByteArrayOnlineParameter AddBinaryByteArrayParameter(
            string id,
            ResourceToken label,
            byte[] value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The byte array is stored by reference with no length limits. A null default is not
            // rejected.
            var parameter = (BinaryByteArrayOnlineParameter)ParameterAccess.AddParameter(id, BinaryByteArrayOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;
            
            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);
            
            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// Adds an online parameter of type binary bit array. Default id is the index in dependence
        /// of number of the parameter in the online parameter list.
        /// </summary>
        /// <param name="id">The unique parameter ID of an online parameter.</param>
        /// <param name="label">The corresponding symbolic key of the label.</param>
        /// <param name="value">The default value.</param>
        /// <param name="unit">The unit regarded to unit interpretation.</param>
        /// <param name="editable">True if the parameter value can be overwritten.</param>
        /// <param name="readable">True if the parameter value can be read.</param>
        /// <param name="writable">True if the parameter value can be written.</param>
        /// <param name="insecure">False if the parameter value can be read and/or written via a 
        ///     secure process communication.</param>
        /// <param name="isDynamic">True if the value parameter has not to be written or read 
        ///     via the device.</param>
        /// <returns>
        /// The added binary bit array online parameter.
        /// </returns>
        public BinaryBitArrayOnlineParameter AddBinaryBitArrayParameter(
            string id,
            ResourceToken label,
            BitArray value,
            ResourceToken unit,
            bool editable,
            bool readable,
            bool writable,
            bool insecure,
            bool isDynamic)
        {
            // The BitArray is stored by reference, so the caller's later changes to it reach this
            // default.
            var parameter = (BinaryBitArrayOnlineParameter)ParameterAccess.AddParameter(id, BinaryBitArrayOnlineParameter.ParameterTypeId);
            parameter.DefaultValue = value;

            SetBaseProperties(parameter, label, unit, editable, readable, writable, insecure, isDynamic);
            
            DefaultParameterGroup.AddParameter(parameter, true);

            return parameter;
        }

        /// <summary>
        /// all parameters with default value set as current value
        /// </summary>
        protected void ApplyDefaultValues()
        {
            // Only OnlineValueParameter instances are reset. Other parameters are skipped, and an
            // empty model does nothing.
            foreach (IParameter param in ParameterAccess.AllParameters)
            {
                OnlineValueParameter valueParam = param as OnlineValueParameter;

                if (valueParam != null)
                {
                    // Each parameter resets itself from its own DefaultValue. The readable,
                    // writable and dynamic flags are not consulted here.
                    valueParam.ApplyDefaultValue();
                }
            }
        }

        /// <summary>
        /// Sets the common members of IOnlineParameter
        /// </summary>
        /// <param name="parameter"> IOnlineParameter parameter</param>
        /// <param name="label"> label</param>
        /// <param name="unit"> unit</param>
        /// <param name="editable"> editable</param>
        /// <param name="readable"> readable</param>
        /// <param name="writable"> writeable</param>
        /// <param name="insecure" > insecure </param>
        /// <param name="isDynamic" > isDynamic </param>
        private void SetBaseProperties(OnlineParameter parameter, ResourceToken label, ResourceToken unit, bool editable,
            bool readable, bool writable, bool insecure, bool isDynamic)
        {
            // The online helper sets the four access flags and ErrorInfo on top of the common
            // properties.
            parameter.Unit = unit;
            parameter.Label = label;
            parameter.IsEditable = editable;
            // Readable, writable, insecure and dynamic are stored exactly as passed. None of them
            // is derived from editable or from one another.
            parameter.IsReadable = readable;
            parameter.IsWriteable = writable;
            parameter.IsInsecure = insecure;
            parameter.IsDynamic = isDynamic;
            // A new parameter starts out valid and visible, with no error info and no validation
            // error, so no error is shown before the first device exchange or validation.
            parameter.IsValid = true;
            parameter.ErrorInfo = null;
            parameter.ValidationError = null;
            parameter.Visible = true;
        }
    }
}
