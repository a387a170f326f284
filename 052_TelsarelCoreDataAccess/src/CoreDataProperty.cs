using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Media.Imaging;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.DataAccess
{
    /// <inheritdoc cref="Interfaces.ICoreDataProperty" />
    public class CoreDataProperty : CoreNotifyPropertyChanged, Interfaces.ICoreDataProperty, IDataErrorInfo
    {
        #region Members

        /// <summary>
        ///   <c>true</c> if the current <see cref="Value" /> differs from the <c>default-value</c> <br />
        ///   (the <see cref="CoreData" /> object was deserialized from a file).
        /// </summary>
        private bool _isModified;

        /// <summary>
        ///   <c>true</c> if reading the value failed due to a timeout. <see cref="CoreData.HasUncertains" /> set to
        ///   <c>true</c>
        /// </summary>
        /// <remarks>
        ///   Depending on the value of <see cref="DataModel.CoreDataItem.Optional" />
        ///   any value is acceptable or not.
        /// </remarks>
        private bool _isUncertain;

        /// <summary>
        ///   The value.
        /// </summary>
        private string _value;

        /// <summary>
        ///   Determines whether this instance has error.
        /// </summary>
        private bool _hasError;

        /// <summary>
        ///   Validation error.
        /// </summary>
        private string _error;

        /// <summary>
        ///   The enum information.
        /// </summary>
        private CoreEnumInfo _enumInfo;

        /// <summary>
        ///   The terminal connection bitmap source.
        /// </summary>
        private BitmapSource _terminalConnectionBitmapSource;

        /// <summary>
        ///   The terminal connection bitmap.
        /// </summary>
        private Bitmap _terminalConnectionBitmap;

        /// <summary>
        ///   <c>true</c> if the value validation failed (max, min, datatype).
        /// </summary>
        private bool _internalValidationFailed;

        /// <summary>
        ///   Called with the property and its raw typed value whenever the value changes.
        /// </summary>
        internal Action<PropertyInfo, object> OnValueChangedAction;

        /// <summary>
        ///   The logger
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreDataProperty>.GetLogger();

        /// <summary>
        ///   Initializes a new instance of the <see cref="CoreDataProperty" /> class.
        /// </summary>
        public CoreDataProperty()
        {
            // Subscribing to its own PropertyChanged makes validation and modified tracking a
            // reaction to the Value notification. Setting the Error property is handled the same
            // way, which keeps HasError in step with it.
            PropertyChanged += CoreDataProperty_PropertyChanged;
        }

        #endregion

        /// <summary>
        /// Captured by the Value setter just before the change, so the handler can compare old and
        /// new typed values.
        /// </summary>
        internal string OldValue { get; set; }

        /// <inheritdoc />
        public bool AvailableInOfflineData { get; set; }

        /// <inheritdoc />
        public bool AvailableInOnlineData { get; set; }

        /// <summary>The position of the property on its diagnosis parameter panel.</summary>
        public int DiagnosisParameterOrder { get; set; }

        /// <summary>The diagnosis parameter panel that shows the property.</summary>
        public string DiagnosisParameterPanelName { get; set; }

        #region Methods

        /// <summary>
        ///   Used by the Clear/Assign routines
        /// </summary>
        /// <param name="value">The value.</param>
        public void SetInternalValue(string value)
        {
            // Writes the backing field directly, so no Value notification is raised, OldValue and
            // IsModified stay as they were, and the handler does not run. Formatting comes first,
            // so Validate sees the formatted text.
            _value = GetFormattedValue(value);

            // OnValueChangedAction is invoked without a null check, so it must be assigned before
            // any value is set here or through Value. With ProcessValue, Error keeps whatever the
            // last validation left.
            if (DataItem.ProcessValue)
                // don't even validate properties with this flag set
                OnValueChangedAction(Property, GetRawTypedValue(_value));
            else
            {
                Validate(_value);
                OnValueChangedAction(Property, GetRawTypedValue(_value));
            }
        }

        /// <summary>
        ///   Gets or sets the data item object.
        /// </summary>
        /// <value>
        ///   The data item.
        /// </value>
        public CoreDataItem DataItem { get; set; }

        public System.Collections.Generic.IEnumerable<CoreDataItemDependency> DataItemDependencies { get; set; }

        /// <inheritdoc />
        public CoreEnumInfo EnumInfo
        {
            get { return _enumInfo; }
            set
            {
                // Validate derives its enum range from EnumInfo, so a value validated before
                // EnumInfo is set is checked against DataItem.Min and DataItem.Max instead.
                OnPropertyChanged(ref _enumInfo, value);
            }
        }

        /// <inheritdoc />
        public CoreProtocolInfo ProtocolInfo { get; set; }

        /// <summary>
        ///   Gets or sets the relevant parameter panel name.
        /// </summary>
        public string ParameterPanelName { get; set; }

        /// <summary>
        ///   <remarks> Won't show program-mode properties </remarks>
        /// </summary>
        /// <value>
        ///   The order.
        /// </value>
        public int Order { get; set; }

        /// <summary>
        ///   Gets or sets the property.
        /// </summary>
        /// <value>
        ///   The property info.
        /// </value>
        public PropertyInfo Property { get; set; }

        /// <summary>
        ///   <c>true</c> if the current <see cref="Value" /> differs from the <c>default-value</c> <br />
        ///   (the <see cref="CoreData" /> object was deserialized from a file).
        /// </summary>
        public bool IsModified
        {
            get { return _isModified; }
            set { OnPropertyChanged(ref _isModified, value); }
        }

        /// <summary>
        ///   <c>true</c> if reading the value failed due to a timeout. <see cref="CoreData.HasUncertains" /> set to
        ///   <c>true</c>
        /// </summary>
        /// <remarks>
        ///   Depending on the value of <see cref="DataModel.CoreDataItem.Optional" />
        ///   any value is acceptable or not.
        /// </remarks>
        public bool IsUncertain
        {
            get { return _isUncertain; }
            set { OnPropertyChanged(ref _isUncertain, value); }
        }

        /// <summary>
        ///   Determines whether this instance has error.
        /// </summary>
        public bool HasError
        {
            get
            {
                return _hasError;
            }
            set { OnPropertyChanged(ref _hasError, value); }
        }

        /// <summary>
        ///   <c>true</c> if the value validation failed (max, min, datatype)
        /// </summary>
        public bool InternalValidationFailed
        {
            get
            {
                return _internalValidationFailed;
            }

            set { OnPropertyChanged(ref _internalValidationFailed, value); }
        }
        #region Data binding Properties

        /// <summary>
        ///   Gets or sets the value.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                // OldValue is overwritten on every setter call, before the notification that
                // triggers the handler.
                OldValue = _value;
                // DataItem must be set before Value is assigned; its Name is read here and in the
                // handler.
                CoreDataProperty.Logger.Info($"Value setter called, {DataItem.Name}.Value = [{value ?? "null"}], OldValue = [{OldValue ?? "null"}]");
                OnPropertyChanged(ref _value, value);
            }
        }

        /// <summary>
        ///   Indexer for direct field validation access.
        /// </summary>
        /// <value>
        ///   The <see cref="System.String" />.
        /// </value>
        /// <param name="columnName">
        ///   Name of the column.
        /// </param>
        /// <returns>
        ///   Always <c>null</c> Unless an error exists, then an error message will be returned.
        /// </returns>
        public string this[string columnName]
        {
            // The column name is ignored: every bound column reports the same single Error
            // message.
            get { return Error; }
        }

        /// <summary>
        ///   Gets - as a <b>validation result</b> to be set in <see cref="CoreDataProperty_PropertyChanged" /> Callback -
        ///   an error message indicating what is wrong with this object.
        ///   <seealso cref="IDataErrorInfo.Error" />
        /// </summary>
        /// <value>
        ///   Returns error description, or <c>null</c> if no error.
        /// </value>
        public string Error
        {
            get { return _error; }
            // The change notification raised here is what sets HasError in the handler.
            set { OnPropertyChanged(ref _error, value); }
        }
        #endregion
        #endregion

        #region Callbacks

        /// <summary>
        ///   Handles the PropertyChanged event of the CoreSettingProperty control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">
        ///   The <see cref="System.ComponentModel.PropertyChangedEventArgs" />
        ///   instance containing the event data.
        /// </param>
        private void CoreDataProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // forward value changed event to core data
                switch (e.PropertyName)
                {
                    case "Value":
                        // Names with the prefix "special:", such as the edit-mode flag on
                        // CoreData, skip validation and modified tracking and are only forwarded.
                        if (DataItem.Name.StartsWith("special:") || DataItem.ProcessValue)
                            // don't even validate "Edit-Mode"-property, / properties with this flag set
                            OnValueChangedAction(Property, GetRawTypedValue(_value));
                        else
                        {
                            // Keeps the text as entered. The writes to _value below bypass the
                            // setter, so they raise no new notification and do not re-enter this
                            // handler.
                            string value = _value;
                            Validate(value);

                            // Equal typed values with different text, for a double e.g. "1.50"
                            // after "1.5", bring back the previous text.
                            if (Equals(GetRawTypedValue(OldValue), GetRawTypedValue(_value)))
                            {
                                _value = OldValue;
                            }

                            // HasError already reflects the Validate call above, because Validate
                            // assigns Error, which raises the Error case of this handler. Without
                            // an error, the entered text is replaced by its formatted form. With
                            // an error, _value keeps either the restored old text or the entered
                            // text.
                            if (!HasError)
                                _value = GetFormattedValue(value) ?? value;

                            // sets modified-flag
                            IsModified = !Equals(GetRawTypedValue(DataItem.DefaultValue ?? string.Empty), GetRawTypedValue(value))
                                || (DefaultUnit != DataItem.Unit && !string.IsNullOrEmpty(DefaultUnit));

                            // Forwards the typed form of the entered text, not of the formatted
                            // _value.
                            OnValueChangedAction(Property, GetRawTypedValue(value));
                        }
                        break;
                    case "Error":
                        HasError = !string.IsNullOrEmpty(Error);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Rethrown, so the exception reaches the code that assigned Value or Error, after
                // the backing field has already changed.
                Logger.Error(ex, "CoreDataProperty_PropertyChanged");
                throw;
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        ///   Validates the specified value and sets <see cref="Error" /> property.
        /// </summary>
        /// <param name="value">The value.</param>
        private void Validate(string value)
        {
            Logger.Info("BEGIN: Validate");
            // Cleared first so that a message from an earlier value never survives a valid one.
            // This also raises the Error notification.
            Error = string.Empty;

            try
            {
                object objectvalue = GetRawTypedValue(value);
                // For enums the range is the smallest and largest entry index. For example,
                // indexes "0", "2" and "5" give "0" and "5". Indexes must parse as Int32. Without
                // EnumInfo, DataItem.Min and DataItem.Max are used.
                object minvalue = GetRawTypedValue(EnumInfo?.CoreEnumEntries.Min(e => Convert.ToInt32(e.Index)).ToString() ?? DataItem.Min);
                object maxvalue = GetRawTypedValue(EnumInfo?.CoreEnumEntries.Max(e => Convert.ToInt32(e.Index)).ToString() ?? DataItem.Max);

                // A null typed value means the text did not convert to the property type. The min
                // and max checks for numbers are skipped when both bounds are equal. For example,
                // Min "0" and Max "0" leave the number unbounded.
                if (objectvalue == null ||
                    (DataItem.DatatypeInfo == DataTypeInfo.Enum &&
                     (objectvalue.CompareTo(minvalue) == -1 ||
                      objectvalue.CompareTo(maxvalue) == 1)))
                    Error = Properties.Resources.InvalidValueError;
                else if (minvalue != null
                         && DataItem.DatatypeInfo == DataTypeInfo.Number
                         && !minvalue.Equals(maxvalue)
                         && objectvalue.CompareTo(minvalue) == -1)
                    Error = string.Format(Properties.Resources.LessThanMinValueError,
                                          GetFormattedValue(DataItem.Min),
                                          DataItem.Unit);
                else if (maxvalue != null
                         && DataItem.DatatypeInfo == DataTypeInfo.Number
                         && !maxvalue.Equals(minvalue)
                         && objectvalue.CompareTo(maxvalue) == 1)
                    Error = string.Format(Properties.Resources.MoreThanMaxValueError,
                                          GetFormattedValue(DataItem.Max),
                                          DataItem.Unit);

                // InternalValidationFailed mirrors whether this validation produced a message.
                if (!string.IsNullOrEmpty(Error))
                {
                    InternalValidationFailed = true;
                    CoreDataProperty.Logger.Info($"Validation error: '{Error}'");
                }
                else
                    InternalValidationFailed = false;
            }
            catch (Exception ex)
            {
                // Logged and not rethrown. Error keeps whatever was assigned before the exception,
                // at least the empty string from the start.
                Logger.Error(ex, "Validate");
            }
            finally
            {
                Logger.Info("END: Validate");
            }
        }

        /// <summary>
        ///   Gets the raw typed value using the properties type as the type of the return value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public object GetRawTypedValue(string value)
        {

            // Property must be set. Validate treats a null result as text that does not convert.
            return value.ConvertTo(Property.PropertyType);
        }

        /// <summary>
        ///   Gets the formatted value using the property data items DisplayFormat value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private string GetFormattedValue(string value)
        {

            // Text that does not convert is formatted as an empty string, not as null.
            return (value.ConvertTo(Property.PropertyType) ?? string.Empty).CultureFormat(DataItem.DisplayFormat);
        }
        #endregion

        public void RefreshValue()
        {
            // Raises the Value notification without the setter, so OldValue keeps its last value
            // while the handler re-validates and recomputes IsModified.
            OnPropertyChanged("Value");
        }

        /// <summary>
        ///   Gets the value display.
        /// </summary>
        public string ValueDisplay
        {
            get
            {
                // The label is matched by exact index text, so "05" does not find entry "5" and
                // the raw value is shown. EnumInfo must be set for enum items.
                return DataItem.DatatypeInfo == DataTypeInfo.Enum
                    ? EnumInfo.CoreEnumEntries.FirstOrDefault(i => i.Index == _value)?.Label ?? _value
                    : _value;
            }
        }

        /// <summary>
        ///   Gets the default value display.
        /// </summary>
        public string DefaultValueDisplay
        {
            get
            {
                // Same exact-text lookup as ValueDisplay, applied to DataItem.DefaultValue.
                return DataItem.DatatypeInfo == DataTypeInfo.Enum
                    ? EnumInfo.CoreEnumEntries.FirstOrDefault(i => i.Index == DataItem.DefaultValue)?.Label ??
                      DataItem.DefaultValue
                    : DataItem.DefaultValue;
            }
        }

        /// <summary>
        /// The default value's unit
        /// </summary>
        public string DefaultUnit { get; set; }

        /// <summary>
        ///   Gets or sets the terminal connection bitmap source.
        /// </summary>
        /// <value>
        ///   The terminal connection bitmap source.
        /// </value>
        public BitmapSource TerminalConnectionBitmapSource
        {
            get
            {
                return _terminalConnectionBitmapSource;
            }
            set
            {
                OnPropertyChanged(ref _terminalConnectionBitmapSource, value);
            }
        }

        /// <summary>
        ///   Gets or sets the terminal connection bitmap.
        /// </summary>
        /// <value>
        ///   The terminal connection bitmap.
        /// </value>
        public Bitmap TerminalConnectionBitmap
        {
            get
            {
                return _terminalConnectionBitmap;
            }
            set
            {
                OnPropertyChanged(ref _terminalConnectionBitmap, value);
            }
        }
    }
}
