/*
 * Builds a device's parameter data from an XML data model. The constructor checks the XML against
 * a schema, deserializes it and loads icons from the resources of T's assembly. It then wraps
 * every public property of T that carries a DataItem attribute in a CoreDataProperty, keyed by the
 * C# property name. The OnValueChangedAction given to each wrapper writes the typed property,
 * applies dependency rules, runs custom processing and validation, and recomputes HasChanges and
 * HasErrors. In the other direction, PropertyChanged on a typed property pushes its formatted
 * value back into the wrapper. AcceptChanges and CancelChanges commit or roll back against each
 * data item's DefaultValue, and GetParameterDataIdAndValues exports filtered name/value snapshots.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.Xml.Schema;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;

namespace Telsarel.Core.DataAccess
{
    /// <summary>
    /// Abstract class for device parameter data
    /// Contains core data properties
    /// </summary>
    /// <remarks>
    /// Device parameter properties are specified in the inheriting derived type.
    /// Every device parameter property needs to be annotated with the DataItem Attribute 
    /// which expects a "parameter" parameter that points to the parameter id of the DataItem.
    /// </remarks>
    [Serializable]
    public abstract class CoreParameterData<T> : CoreData, ICoreParameterData
        where T : ICoreParameterData, new()
    {
        /// <summary>
        /// Because the class is generic, each closed type CoreParameterData&lt;T&gt; gets its own
        /// static logger.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreParameterData<T>>.GetLogger();
        private string _terminalConnectionBitmapName;
        private string _activeDeviceType;
        private ushort _dtmCommunicationTimeOut;
        private ushort _dtmCommunicationRetryCount;
        /// <summary>
        /// Keys are the property names of T, not data item names. Any property that raises
        /// PropertyChanged, other than the four names filtered in CoreData_PropertyChanged, needs
        /// an entry here, because that handler indexes this dictionary directly.
        /// </summary>
        public IDictionary<string, CoreDataProperty> CoreDataProperties { get; }

        [XmlIgnore]
		public CoreDataModel DataModel { get; set; }
		[XmlIgnore]
		public Icon DeviceIcon { get; }
		[XmlIgnore]
		public BitmapSource CompanyLogo { get; }
        /// <summary>
        /// Creates a new ResourceManager on every access, for the first type named "Resources" in
        /// T's assembly. It returns null when there is no such type, so callers use ?. and
        /// resources are then simply not loaded.
        /// </summary>
        private static ResourceManager DerivedTypeResourceManager
		{
			get
			{
                Assembly assembly = typeof(T).Assembly;
                TypeInfo resourceType = assembly.DefinedTypes.FirstOrDefault(t => t.Name == "Resources");
                return resourceType != null ? new ResourceManager(resourceType.FullName, assembly) : null;
            }
		}


		/// <summary>
		/// Constructor of the device parameter data
		/// </summary>
		/// <remarks>
		/// Device parameter properties are specified in the inheriting derived type.
		/// Every device parameter property needs to be annotated with the DataItem Attribute 
		/// which expects a "parameter" parameter that points to the parameter id of the DataItem.
		/// </remarks>
		protected CoreParameterData(string dataModel)
        {
            try
            {
                // The schema check runs before deserialization, so a malformed model fails here
                // with XmlSchemaValidationException rather than partway through building
                // properties.
                if (!Utilities.IsXmlValid(Properties.Resources.DataModelSchema, dataModel))
                {
                    throw new XmlSchemaValidationException("Invalid data model xml");
                }

                DataModel = Utilities.DeserializeFromString<CoreDataModel>(dataModel);
                
                //Load device and, if specified, company icon
                if (DerivedTypeResourceManager?.GetObject(DataModel.DeviceIcon) is Icon deviceIcon)
                {
                    // If the resource is missing or is not an Icon, the pattern match fails and
                    // DeviceIcon stays null.
                    DeviceIcon = deviceIcon;
                }
                // A logo is loaded only when the model names one. The Bitmap resource is converted
                // to a WPF BitmapSource; if the resource is missing, CompanyLogo stays null.
                if (!string.IsNullOrEmpty(DataModel.CompanyLogo) && DerivedTypeResourceManager?.GetObject(DataModel.CompanyLogo) is Bitmap companyLogo)
                {
                    CompanyLogo = companyLogo.ToBitmapSource();
                }

                // The dictionary must be assigned before InitializeProperties runs, because the
                // value-changed actions read CoreDataProperties through this property, not through
                // the local dictionary built inside the method.
                CoreDataProperties = InitializeCoreDataProperties();
                InitializeProperties();
                // Subscribing last means property changes raised while defaults are being applied
                // never reach CoreData_PropertyChanged.
                PropertyChanged += CoreData_PropertyChanged;
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown, so no half-built object with null DataModel or
                // CoreDataProperties is returned.
                Logger.Error(ex, ".ctor");
                throw;
            }
        }

        /// <summary>
        /// Makes the current state the new baseline. Each wrapper's value becomes its data item's
        /// DefaultValue, which CancelChanges later restores, and the current unit becomes
        /// DefaultUnit.
        /// </summary>
        public override void AcceptChanges()
        {
            HasChanges = false;
            CoreDataProperties.Values.ForEach(p =>
            {
                p.DefaultUnit = p.DataItem.Unit;
                p.DataItem.DefaultValue = p.Value;
                p.IsModified = false;
            });
        }

		/// <summary>
		/// Rolls each wrapper back to the DefaultValue last stored by construction or
		/// AcceptChanges. Units and DefaultUnit are left as they are; only Value and IsModified are
		/// reset.
		/// </summary>
		public override void CancelChanges()
        {
            HasChanges = false;
            HasErrors = false;
            CoreDataProperties.Values.ForEach(p => 
            {
                p.Value = p.DataItem.DefaultValue;
                p.IsModified = false;
            });
        }

		/// <summary>
		/// The new() constraint on T allows a fresh instance of the concrete parameter type to be
		/// created without reflection.
		/// </summary>
		public ICoreParameterData CreateInstance()
        {
            return new T();
        }

        private void CoreData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // These bookkeeping flags are written by the value-changed action itself. Returning
            // early keeps them from being treated as parameter values and from being looked up in
            // the dictionary below.
            if (e.PropertyName == nameof(HasChanges) ||
				e.PropertyName == nameof(HasErrors) ||
				e.PropertyName == nameof(LastModifiedDateTime) ||
                e.PropertyName == nameof(HasUncertains))
				return;

			/*
			 * Updating the value of the CoreDataProperty will update dependencies if defined.
			 * The error flag will be updated through its error handling.
			 */
			CoreDataProperty coreDataProperty = CoreDataProperties[e.PropertyName];
            // Reads the typed value by reflection and stores it as a string in the data item's
            // DisplayFormat, so the wrapper's Value matches the property.
            coreDataProperty.Value = coreDataProperty.Property.GetValue(sender).CultureFormat(coreDataProperty.DataItem.DisplayFormat);

        }

        /// <summary>
        /// Sets dependencies of depending properties
        /// </summary>
        /// <param name="propertyName">The property identifier which potentially has dependencies</param>
        private void SetDependencies(string propertyName)
        {
            // Dependencies are those whose '|'-separated ChangeSource contains this parameter's
            // name, compared case-insensitively. Each dependency sets one CoreDataItem attribute
            // on its ChangeTarget when its observe condition holds.
            CoreDataProperty coreDataProperty = CoreDataProperties[propertyName];

            if (coreDataProperty.DataItemDependencies == null)
                return;

            foreach (CoreDataItemDependency dependency in coreDataProperty.DataItemDependencies)
            {
                // ChangeSource and ObserveValue are parallel '|'-separated lists. An observe entry
                // is either a literal, compared case-insensitively, or an integer range written
                // "min&-max".
                string[] changeSources = dependency.ChangeSource.Split('|');
                string[] observeValues = dependency.ObserveValue.Split('|');

				//Change only one change target value because there is only one change source defined
				if (changeSources.Length == 1)
				{
                    // With a single source, the source is this property, so its own Value is
                    // tested. For example, "10&-20" gives min 10 and max 20: a value of "15"
                    // applies the dependency, while "25" skips it.
                    string obValue = observeValues[0];
                    if (obValue.Contains("&-"))
                    {
                        string[] ranges = obValue.Split(new string[] { "&-" }, StringSplitOptions.None);
                        int min = Convert.ToInt32(ranges[0]);
                        int max = ranges.Length > 1 ? Convert.ToInt32(ranges[1]) : min;
                        int currentVal = Convert.ToInt32(coreDataProperty.Value);
                        if (currentVal < min || currentVal > max)
                            continue;
                    }
                    else if (!string.Equals(coreDataProperty.Value, observeValues[0], StringComparison.OrdinalIgnoreCase))
                        continue;
				}
				//Change multiple change target values
				else
				{
					// Pairs the sources and observe values by index. ObserveValue needs at least
					// as many entries as ChangeSource; otherwise the value becomes null and the
					// Contains call below throws.
					var indexValuePair = Enumerable.Range(0, changeSources.Length)
							  .Select(i => new
							  {
							  	source = changeSources.Skip(i).FirstOrDefault(),
							  	value = observeValues.Skip(i).FirstOrDefault()
							  });

					// Every source/value pair must be met by some property whose data item name
					// matches exactly, case-sensitively. For example, with "a|b" and "1|0&-5", the
					// dependency applies only when a equals "1" and b's integer value lies between
					// 0 and 5.
					if (!indexValuePair.All(i => CoreDataProperties.Values.Any(p =>
					{
						if (p.DataItem.Name != i.source)
							return false;
						if (!i.value.Contains("&-"))
							return string.Equals(p.Value, i.value, StringComparison.OrdinalIgnoreCase);
						string[] ranges = i.value.Split(new string[] { "&-" }, StringSplitOptions.None);
						int min = Convert.ToInt32(ranges[0]);
						int max = ranges.Length > 1 ? Convert.ToInt32(ranges[1]) : min;
						int currentVal = Convert.ToInt32(p.Value);
						return min <= currentVal && currentVal <= max;
					})))
						continue;
                }

				try 
                {
                    // The target is found by data item name, not by dictionary key. A target name
                    // with no match skips the dependency silently.
                    CoreDataProperty changeTarget = CoreDataProperties.Values.FirstOrDefault(v => v.DataItem.Name == dependency.ChangeTarget);

                    if (changeTarget == null)
                        continue;

                    // Attribute must name a public property of CoreDataItem. NewAttributeValue is
                    // converted to that property's type before branching, so even DefaultValue
                    // rules need a convertible value. An unknown name leaves propertyToChange
                    // null, and the failure is caught, logged and rethrown below.
                    PropertyInfo propertyToChange = typeof(CoreDataItem).GetProperty(dependency.Attribute);
                    var val = Convert.ChangeType(dependency.NewAttributeValue, propertyToChange.PropertyType);

                    // A DefaultValue rule sets the target's current value, not its stored default,
                    // and only when the target is unmodified, so a value the user entered wins
                    // over the rule.
                    if (dependency.Attribute == nameof(CoreDataItem.DefaultValue))
                    {
                        if (!changeTarget.IsModified)
                            changeTarget.Value = dependency.NewAttributeValue;
                    }
                    else
                        propertyToChange.SetValue(changeTarget.DataItem, val);

					// After the data item's EnumInfo name changes, the wrapper's EnumInfo object
					// is looked up again from the model. It becomes null if no enum with that name
					// exists. The wrapper must already hold an EnumInfo for the Name comparison.
					if (dependency.Attribute == nameof(CoreDataItem.EnumInfo) && changeTarget.EnumInfo.Name != dependency.NewAttributeValue)
						changeTarget.EnumInfo = DataModel.CoreEnumInfos.FirstOrDefault(i => i.Name == dependency.NewAttributeValue);

					// For bitmap items, a value that names a Bitmap resource replaces the picture.
					// Freezing the BitmapSource makes it immutable, so WPF can use it from other
					// threads.
					if (changeTarget.DataItem.DatatypeInfo == DataTypeInfo.TcBitmap &&
						DerivedTypeResourceManager?.GetObject(dependency.NewAttributeValue) is Bitmap bitmap)
					{
						changeTarget.TerminalConnectionBitmap = bitmap;
						BitmapSource bitmapSource = bitmap.ToTransparentBitmap().ToBitmapSource();
						bitmapSource.Freeze();
						changeTarget.TerminalConnectionBitmapSource = bitmapSource;
					}

					// After a Unit change, a non-empty value that converts to the property's type
					// is recalculated from DataItem.OldUnit into the new Unit via the overridable
					// UnitConversion, then reformatted.
					if (dependency.Attribute == nameof(CoreDataItem.Unit) && !string.IsNullOrEmpty(changeTarget.Value) && changeTarget.Value.ConvertTo(changeTarget.Property.PropertyType) != null)
					{
                        changeTarget.Value = UnitConversion(Convert.ToDouble(changeTarget.Value.ConvertTo(changeTarget.Property.PropertyType)), changeTarget.DataItem.OldUnit, 
                            changeTarget.DataItem.Unit).CultureFormat(changeTarget.DataItem.DisplayFormat);

						/*Device was not updated yet. Only GUI*/
						if (string.IsNullOrEmpty(changeTarget.DefaultUnit))
						{
							// DefaultUnit is filled only when empty, recording a baseline on the
							// first conversion. AcceptChanges overwrites it later.
							changeTarget.DefaultUnit = changeTarget.DataItem.Unit;
						}
					}

					if (dependency.Attribute == nameof(CoreDataItem.DisplayFormat) || dependency.Attribute == nameof(CoreDataItem.Max) || dependency.Attribute == nameof(CoreDataItem.Min))
					{
						// These attributes govern how the current value is formatted or bounded,
						// so the wrapper is asked to refresh it under the new settings.
						changeTarget.RefreshValue();
					}
					//To update GUI with changed scale, we need make property as modified one
					if (dependency.Attribute == nameof(CoreDataItem.Scale) && changeTarget.DataItem.IsWritable)
					{
						// Setting IsModified also brings the item into HasChanges and into the
						// Modified and ModifiedStandard exports.
						changeTarget.IsModified = true;
					}
				}
				catch (Exception ex)
				{
					// Rethrowing stops the remaining dependencies of this property and propagates
					// into the value-changed action.
					Logger.Error("Error setting dependency of " + dependency.ChangeSource + " for " + dependency.ChangeTarget, ex, nameof(SetDependencies));
					throw;
				}
            }
        }

        /// <summary>
        /// Builds up the device parameter data in the dictionary
        /// using the xml configuration
        /// </summary>
        private IDictionary<string, CoreDataProperty> InitializeCoreDataProperties()
        {
            Logger.Info("BEGIN - InitializeCoreDataProperties", nameof(InitializeCoreDataProperties));

            // GetProperties returns public properties of T including inherited ones, so the four
            // attributed properties of this class always get wrappers. Every data model must
            // therefore define their data items, or the check below throws.
            IEnumerable<PropertyInfo> properties = typeof(T).GetProperties().Where(p => Attribute.IsDefined(p, typeof(DataItemAttribute)));
			Dictionary<string, CoreDataProperty> dictionaryCoreDataProperties = new Dictionary<string, CoreDataProperty>();

            try
            {
                foreach (PropertyInfo property in properties)
                {
                    string parameterName = property.GetCustomAttribute<DataItemAttribute>().Parameter;
                    CoreDataProperty coreDataProperty = new CoreDataProperty
                    {
                        Property = property,
                        OnValueChangedAction = (parameter, value) =>
                        {
                            // The action looks the wrapper up through CoreDataProperties, so it
                            // must not run before the constructor has assigned that property.
                            CoreDataProperty current = CoreDataProperties[parameter.Name];
                            if (current.HasError)
							{
                                // When the wrapper already reports an error, only the object-level
                                // Error is set and the typed property is left untouched.
                                Error = current.Error;
							}
                            else
                            {
                                Logger.Info($"Setting value of object {parameter.DeclaringType?.Name}:{parameter.Name} to {value}", nameof(InitializeCoreDataProperties));
                                // The order is: write the typed property first, so dependency
                                // rules, custom processing and validation all see the new value.
                                parameter.SetValue(this, value);
                                SetDependencies(parameter.Name);
                                CustomProcessing(parameter.Name);                                
                                string error = Validate(parameter.Name);
                                if (!string.IsNullOrEmpty(error))
                                {
                                    Error = error;
                                    current.Error = error;
                                }
                            }

                            // Only visible items count toward HasChanges and HasErrors, so hidden
                            // modified or erroneous items leave these flags unaffected.
                            // LastModifiedDateTime is stamped on each change while any visible
                            // change is pending.
                            HasChanges = CoreDataProperties.Values.Any(v => v.IsModified && v.DataItem.Visible);
							HasErrors = CoreDataProperties.Values.Any(v => v.HasError && v.DataItem.Visible);
							if (HasChanges)
							{
								LastModifiedDateTime = DateTime.Now;
							}
                        },
                        DataItem = DataModel.CoreDataItems.FirstOrDefault(i => i.Name == parameterName),
                        DataItemDependencies = DataModel.CoreDataItemDependencies.Where(i => 
                            i.ChangeSource.Split('|').Any(s => string.Equals(s, parameterName, StringComparison.OrdinalIgnoreCase))),
                        ProtocolInfo = DataModel.CoreProtocolInfos.FirstOrDefault(i => i.MapsToParameter == parameterName)
                    };

                    // A DataItem attribute with no matching data item name, compared
                    // case-sensitively, aborts construction.
                    if (coreDataProperty.DataItem == null)
                    {
                        //No data item was found, this indicates a wrong mapping or wrong data model configuration
                        throw new ApplicationException($"Incorrect mapping or no data property was mapped to '{parameterName}'.");
                    }

                    // Enum items resolve their EnumInfo by name. The result is null when the model
                    // lacks that enum.
                    if (coreDataProperty.DataItem.DatatypeInfo == DataTypeInfo.Enum)
                    {
                        coreDataProperty.EnumInfo = DataModel.CoreEnumInfos.FirstOrDefault(i => i.Name == coreDataProperty.DataItem.EnumInfo);
                    }

                    // The initial picture of a bitmap item comes from the resource named by its
                    // DefaultValue.
                    if (coreDataProperty.DataItem.DatatypeInfo == DataTypeInfo.TcBitmap &&
						DerivedTypeResourceManager?.GetObject(coreDataProperty.DataItem.DefaultValue) is Bitmap bitmap)
                    {
						coreDataProperty.TerminalConnectionBitmap = bitmap;
						BitmapSource bitmapSource = bitmap.ToTransparentBitmap().ToBitmapSource();
						bitmapSource.Freeze();
						coreDataProperty.TerminalConnectionBitmapSource = bitmapSource;
                    }

                    // Order is a running index over the fields of all panels together, not a
                    // position within one panel. For example, with panel A holding 3 fields, the
                    // second field of panel B gets Order 4. If several fields map to the
                    // parameter, the last one wins.
                    int index = 0;
                    foreach (CoreParameterPanel panel in DataModel.CoreParameterPanels)
                    {
                        foreach (CoreField field in panel.Fields)
                        {
                            if (field.MapsToParameter == parameterName)
                            {
                                coreDataProperty.Order = index;
                                coreDataProperty.ParameterPanelName = panel.Name;
                                coreDataProperty.AvailableInOfflineData = field.AvailableInOfflineData;
                                coreDataProperty.AvailableInOnlineData = field.AvailableInOnlineData;
                            }
                            index++;
                        }
                    }

					// The index restarts at zero, because diagnosis panels are numbered separately
					// from parameter panels.
					index = 0;
					foreach (CoreParameterPanel panel in DataModel.CoreDiagnosisParameterPanels)
					{
						foreach (CoreField field in panel.Fields)
						{
							if (field.MapsToParameter == parameterName)
							{
								coreDataProperty.DiagnosisParameterOrder = index;
								coreDataProperty.DiagnosisParameterPanelName = panel.Name;
							}
							index++;
						}
					}

					// Add throws on a duplicate key, which is caught, logged and rethrown like any
					// other failure here.
					dictionaryCoreDataProperties.Add(property.Name, coreDataProperty);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, nameof(InitializeCoreDataProperties));
                throw;
            }

            Logger.Info("END - InitializeCoreDataProperties", nameof(InitializeCoreDataProperties));
            return dictionaryCoreDataProperties;
        }

        /// <summary>
        /// Sets the default values and default unit specified in the data model configuration for every data item in the parameter data
        /// </summary>
        private void InitializeProperties()
        {
            Logger.Info("BEGIN - InitializeProperties", nameof(InitializeProperties));

            foreach (var pair in CoreDataProperties)
            {
                try
                {
                    // An empty DefaultValue leaves the typed property at its CLR default. Any
                    // failure while applying a value is replaced by an InvalidCastException
                    // carrying only the message; the original exception is logged.
                    if (!string.IsNullOrEmpty(pair.Value.DataItem.DefaultValue))
                    {
                        pair.Value.Value = pair.Value.DataItem.DefaultValue;
                    }
                    if (!string.IsNullOrEmpty(pair.Value.DataItem.Unit))
                    {
                        pair.Value.DefaultUnit = pair.Value.DataItem.Unit;
                    }
                }
                catch (Exception ex)
                {
                    string msg = $"Specifid default value for property '{pair.Key}' is invalid. Please change the DefaultValue attribute in the data model configuration for DataItem '{pair.Value.DataItem.Name}'";
                    Logger.Error(msg, ex, nameof(InitializeProperties));
                    throw new InvalidCastException(msg);
                }
            }
            Logger.Info("END - InitializeProperties", nameof(InitializeProperties));
        }

        /// <summary>
        /// Does nothing by default. This method is called when a property is set.
        /// Can be overridden to implement custom processing of the specified property identified by propertyName.
        /// </summary>
        /// <param name="propertyName">The name of the changed property.</param>
        protected virtual void CustomProcessing(string propertyName)
        {
        }

        /// <summary>
        /// Additional validation of the named property after its value was set; null or empty when valid.
        /// </summary>
        protected virtual string Validate(string propertyName)
        {
            // A non-empty return is stored as the wrapper's Error and the object's Error by the
            // value-changed action.
            return null;
        }

        public virtual object ScaleDown(object payload, string propertyId)
        {
            // The key is found with a linear scan; an unknown id throws InvalidOperationException.
            // A Scale of zero or less, or NaN, returns the payload unchanged. Otherwise, for
            // example, payload 25 with Scale 0.1 gives 250.
            var desiredProperty = CoreDataProperties.First(c => c.Key == propertyId);
			return !(desiredProperty.Value.DataItem.Scale > 0f) ? payload : Utilities.Divide(payload, desiredProperty.Value.DataItem.Scale);
        }

        public virtual object ScaleUp(object payload, string propertyId)
        {
            // Mirrors ScaleDown: with Scale 0.1, payload 250 gives 25, so the two methods undo
            // each other.
            var desiredProperty = CoreDataProperties.First(c => c.Key == propertyId);
			return !(desiredProperty.Value.DataItem.Scale > 0f) ? payload : Utilities.Multiply(payload, desiredProperty.Value.DataItem.Scale);
        }

        public ICoreParameterDataIdValue GetParameterDataIdAndValues(Filter filterType)
        {
            // Each case builds a snapshot keyed by property name, holding the string Value. Most
            // cases require a ProtocolInfo; Special and Modified do not, and instead drop data
            // items whose names start with "special:".
            switch (filterType)
            {
                case Filter.ProtocolInfo:
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => p.Value.ProtocolInfo != null)
                        .ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.ProtocolInfoTC:
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => p.Value.ProtocolInfo != null && !string.IsNullOrEmpty(p.Value.DataItem.DeviceTypeCheckValue))
                        .ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.ProcessValue:
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => p.Value.ProtocolInfo != null && p.Value.DataItem.ProcessValue)
                        .ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.Special:
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => !p.Value.DataItem.Name.StartsWith("special:")) 
						.ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.Modified:
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => !p.Value.DataItem.Name.StartsWith("special:") && p.Value.IsModified)
                        .ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.Diagnosis:
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => p.Value.ProtocolInfo != null && p.Value.DataItem.DiagnosisValue)
                        .ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.Standard:
                    // Standard keeps protocol items that are not process, diagnosis or simulation
                    // values. ModifiedStandard narrows this further to modified items.
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => p.Value.ProtocolInfo != null && !p.Value.DataItem.ProcessValue && !p.Value.DataItem.DiagnosisValue && !p.Value.DataItem.SimulationValue)
                        .ToDictionary(p => p.Key, p => p.Value.Value));
				case Filter.ModifiedStandard:
					return new CoreParameterDataIdValue(CoreDataProperties
						.Where(p => p.Value.ProtocolInfo != null && !p.Value.DataItem.ProcessValue && !p.Value.DataItem.DiagnosisValue && !p.Value.DataItem.SimulationValue && p.Value.IsModified)
						.ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.Simulation:
                    return new CoreParameterDataIdValue(CoreDataProperties
                        .Where(p => p.Value.ProtocolInfo != null && p.Value.DataItem.SimulationValue)
                        .ToDictionary(p => p.Key, p => p.Value.Value));
                // Unlisted filter values behave like Filter.ProtocolInfo.
                default:
                    return new CoreParameterDataIdValue(CoreDataProperties.Where(p => p.Value.ProtocolInfo != null)
                        .ToDictionary(p => p.Key, p => p.Value.Value));
            }
        }

        /// <summary>
        /// The attributed properties declared here exist in every derived type, so every data model
        /// must define these data item names.
        /// </summary>
        [DataItem("special:tcbitmap")]
        public string TerminalConnectionBitmapName
        {
            get => _terminalConnectionBitmapName;
            set => OnPropertyChanged(ref _terminalConnectionBitmapName, value);
        }


        [DataItem("di_activedevicetype")]
        public string ActiveDeviceType
        {
            get => _activeDeviceType;
            set => OnPropertyChanged(ref _activeDeviceType, value);
        }

        [DataItem("di_dtm_communciationTimeOut")]
        public ushort DtmCommunicationTimeOut
        {
            get => _dtmCommunicationTimeOut;
            set => OnPropertyChanged(ref _dtmCommunicationTimeOut, value);
        }

        [DataItem("di_dtm_communciationRetryCount")]
        public ushort DtmCommunicationRetryCount
        {
            get => _dtmCommunicationRetryCount;
            set => OnPropertyChanged(ref _dtmCommunicationRetryCount, value);
        }

        /// <summary>
        /// Converts a value from one unit to another.
        /// Can be overridden by the derived type.
        /// </summary>
        /// <param name="value">Value to convert to the new unit</param>
        /// <param name="fromUnit">Old device unit</param>
        /// <param name="toUnit">New unit which should be set on the device</param>
        /// <returns>New converted value</returns>
        protected virtual double UnitConversion(double value, string fromUnit,
            string toUnit)
        {
            // Called from the Unit dependency with the old and new unit. Derived types can
            // override it for device-specific conversions.
            return Utilities.UnitConversion(value, fromUnit, toUnit);
        }
    }
}
