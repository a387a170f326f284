namespace SydaRio.DtmManager.Parameter.Types.Online
{
    using System.Diagnostics.CodeAnalysis;
    using SydaRio.DtmManager.Globalization;
    using SydaRio.DtmManager.Parameter.Model.Core.Common;
    using SydaRio.DtmManager.Parameter.Model.Parameters.Parameter;
    using SydaRio.DtmManager.Parameter.Model.Parameters.WorkingCopy;
    using SydaRio.DtmManager.Parameter.Model.Types.Common;
    using SydaRio.DtmManager.Parameter.Types.Core;
    using SydaRio.DtmManager.Resources;

    /// <summary>
    /// Represents the common core interface for all online parameters.
    /// </summary>
    public abstract class OnlineParameter : ParameterCore
    {
        /// <summary>
        /// Creates an instance of the <see cref="OnlineParameter"/>.
        /// </summary>
        /// <param name="valueSource">The value source to which the parameter belongs to.</param>
        protected OnlineParameter(ValueSource valueSource)
            : base(valueSource)
        {
        }

        /// <summary>
        /// Gets a value indicating whether the parameter is editable.
        /// </summary>
        public bool IsEditable
        {
            // Every flag here is written through SetValueByConstant with the flag true and read
            // back through GetInternalValue under the same PropertyId.
            get { return this.GetInternalValue<bool>(PropertyIds.IsEditable); }
            set { this.SetValueByConstant(PropertyIds.IsEditable, value, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the property is readable.
        /// </summary>
        public bool IsReadable
        {
            get { return this.GetInternalValue<bool>(PropertyIds.IsReadable); }
            set { this.SetValueByConstant(PropertyIds.IsReadable, value, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the property is writeable.
        /// </summary>
        public bool IsWriteable
        {
            // Stored under PropertyIds.IsWriteable.
            get { return this.GetInternalValue<bool>(PropertyIds.IsWriteable); }
            set { this.SetValueByConstant(PropertyIds.IsWriteable, value, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the parameter is insecure.
        /// </summary>
        public bool IsInsecure
        {
            get { return this.GetInternalValue<bool>(PropertyIds.IsInsecure); }
            set { this.SetValueByConstant(PropertyIds.IsInsecure, value, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the value of the parameter is dynamic.
        /// </summary>
        public bool IsDynamic
        {
            get { return this.GetInternalValue<bool>(PropertyIds.IsDynamic); }
            set { this.SetValueByConstant(PropertyIds.IsDynamic, value, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the parameter is valid.
        /// </summary>
        public bool IsValid
        {
            get { return this.GetInternalValue<bool>(PropertyIds.IsValid); }
            set { this.SetValueByConstant(PropertyIds.IsValid, value, true); }
        }

        /// <summary>
        /// Gets the label of the parameter.
        /// </summary>
        public ResourceToken Label
        {
            get { return this.GetInternalValue<ResourceToken>(PropertyIds.Label); }
            set { this.SetValueByConstant(PropertyIds.Label, value, true); }
        }

        /// <summary>
        /// Gets the description of the parameter.
        /// </summary>
        public ResourceToken Description
        {
            get { return this.GetInternalValue<ResourceToken>(PropertyIds.Description); }
            set { this.SetValueByConstant(PropertyIds.Description, value, true); }
        }

        /// <summary>
        /// Gets the unit of the parameter.
        /// </summary>
        public ResourceToken Unit
        {
            get { return this.GetInternalValue<ResourceToken>(PropertyIds.Unit); }
            set { this.SetValueByConstant(PropertyIds.Unit, value, true); }
        }

        /// <summary>
        /// Returns the current parameter state.
        /// </summary>
        /// <returns>The current parameter state.</returns>
        public ParameterState GetState()
        {
            // The checks run in a fixed order of precedence: Invalid, then Modified, then
            // Unavailable, then Refreshing, then Normal. A parameter that is both invalid and
            // dirty reports Invalid.
            ParameterState result;

            if (!this.IsValid)
            {
                result = ParameterState.Invalid;
            }
            else if (this.IsDirty)
            {
                // A dirty parameter reports Modified even when it is also insecure or dynamic.
                result = ParameterState.Modified;
            }
            else if (this.IsInsecure)
            {
                // IsInsecure maps to the Unavailable state.
                result = ParameterState.Unavailable;
            }
            else if (this.IsDynamic)
            {
                // A dynamic parameter reports Refreshing only when no higher-priority condition
                // applies.
                result = ParameterState.Refreshing;
            }
            else
            {
                result = ParameterState.Normal;
            }

            return result;
        }

        /// <summary>
        /// Gets the errors of the parameter which is contained by a string.
        /// </summary>
        public string ErrorInfo
        {
            get { return this.GetInternalValue<string>(PropertyIds.ErrorInfo); }
            set { this.SetValueByConstant(PropertyIds.ErrorInfo, value, true); }
        }

        /// <summary>
        /// Gets the description of the validation error.
        /// </summary>
        public ResourceToken ValidationError
        {
            get { return this.GetInternalValue<ResourceToken>(PropertyIds.ValidationError); }
            set { this.SetValueByConstant(PropertyIds.ValidationError, value, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the parameter is visible.
        /// </summary>
        public bool Visible
        {
            get { return this.GetInternalValue<bool>(PropertyIds.Visible); }
            set { this.SetValueByConstant(PropertyIds.Visible, value, true); }
        }
    }
}
