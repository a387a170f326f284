/*
 * Wraps a device data model, supplied as XML, around the properties of a derived class T. Each
 * property marked with DataItemAttribute is paired with its data item, protocol info,
 * dependencies, enum info and panel position in CoreDataProperties. The constructor validates and
 * deserializes the XML, loads images from the derived assembly's resources, builds that dictionary
 * and applies default values, and only then listens to PropertyChanged. Edits flow both ways: a
 * property's OnValueChangedAction writes the value into the CLR property, applies dependent data
 * item changes and runs validation, while PropertyChanged copies CLR changes back as formatted
 * strings. AcceptChanges and CancelChanges commit or revert each property against its data item's
 * DefaultValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Telsarel.Core.DataAccess.Attributes;
using Telsarel.Core.DataAccess.DataModel;
using Telsarel.Core.DataAccess.Interfaces;
using Telsarel.Core.DataAccess.Properties;
using Telsarel.Core.Shared;
using Telsarel.Core.Shared.Interfaces;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace Telsarel.Core.DataAccess
{
    /// <summary>
    /// Base class for parameterization data. T is typeof(this class).
    /// Enables binding to the data objects and additionally allows reading and setting 
    /// control parameter ranges and access to the underlying data item for each property.
    /// </summary>
    [Serializable]
    public abstract class CoreParameterData<T> : CoreData, ICoreParameterData where T : ICoreParameterData, new()
    {
        private string _terminalConnectionBitmapName;
        private bool _hasUncertains;
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each derived T gets its
        /// own logger.
        /// </summary>
        private static readonly ICoreLogger Logger = LogManager<CoreParameterData<T>>.GetLogger();

        /// <summary>
        /// CoreParameterData constructor
        /// </summary>
        /// <param name="dataModel">Xml string containing the data model</param>
        protected CoreParameterData(string dataModel)
        {
            try
            {
                // Schema validation runs before deserialization, so a malformed model fails with a
                // schema error instead of producing a partial CoreDataModel.
                if (!Utilities.IsXmlValid(Resources.DataModelSchema, dataModel)) throw new XmlSchemaValidationException("Invalid data model xml");

                DataModel = Utilities.DeserializeFromString<CoreDataModel>(dataModel);

                // Images come from the derived assembly's resources. When no Resources type
                // exists, the manager is null and the icon stays unset; a resource that is not an
                // Icon also leaves it unset.
                Icon icon = DerivedTypeResourceManager?.GetObject(DataModel.DeviceIcon) as Icon;
                if (icon != null) DeviceIcon = icon;
                if (!string.IsNullOrEmpty(DataModel.CompanyLogo))
                {
                    Bitmap logo = DerivedTypeResourceManager?.GetObject(DataModel.CompanyLogo) as Bitmap;
                    if (logo != null) CompanyLogo = logo.ToBitmapSource();
                }

                // The order matters: the change callbacks built here look up CoreDataProperties,
                // and InitializeProperties iterates it, so the dictionary must be assigned before
                // defaults are applied.
                CoreDataProperties = InitializeCoreDataProperties();
                InitializeProperties();

                // Subscribed last, so any PropertyChanged raised while defaults are applied during
                // construction is not handled by CoreData_PropertyChanged.
                PropertyChanged += CoreData_PropertyChanged;
            }
            catch (Exception x)
            {
                // Logs the failure and rethrows the original exception, so callers still see the
                // schema, mapping or cast error itself.
                Logger.Error(x, ".ctor");
                throw;
            }
        }

        /// <summary>
        /// Dictionary which allows enumeration and lookup of data properties
        /// by their name.
        /// </summary>
        public IDictionary<String, CoreDataProperty> CoreDataProperties { get; }

        /// <summary>
        /// Holds the deserialized model from which every property's data item, dependencies,
        /// protocol info, enum info and panel position are looked up.
        /// </summary>
        [XmlIgnore]
        public CoreDataModel DataModel { get; set; }
        /// <summary>
        /// DeviceIcon and CompanyLogo are get-only and set at most once in the constructor; each
        /// stays null when its resource is not found.
        /// </summary>
        [XmlIgnore]
        public Icon DeviceIcon { get; }
        [XmlIgnore]
        public BitmapSource CompanyLogo { get; }

        /// <summary>
        /// The data item name starts with "special:", so this property is left out of the
        /// ParameterDataItems and ModifiedDataItems results of GetParameterDataIdAndValues.
        /// </summary>
        [DataItem("special:tcbitmap")]
        public string TerminalConnectionBitmapName
        {
            get { return _terminalConnectionBitmapName; }
            set { OnPropertyChanged(ref _terminalConnectionBitmapName, value, nameof(TerminalConnectionBitmapName)); }
        }

        /// <summary>
        /// Accepts all changes by update the underlying values and setting the modified flags to false.
        /// </summary>
        public override void AcceptChanges()
        {
            Logger.Info("Clearing modified flag.", nameof(AcceptChanges));

            HasChanges = false;
            // Makes the current value and unit the new baseline. CancelChanges reverts to
            // DataItem.DefaultValue, so after this call it restores the values accepted here
            // rather than the model's original defaults.
            CoreDataProperties.Values.ForEach(p =>
            {
                p.DefaultUnit = p.DataItem.Unit;
                p.DataItem.DefaultValue = p.Value;
                p.IsModified = false;
            });
        }

        /// <summary>
        /// Resets all changes by revering back to the default values.
        /// </summary>
        public override void CancelChanges()
        {
            Logger.Info("Reverting changes.", nameof(CancelChanges));

            HasChanges = false;
            // Validate is not called here, so all errors are cleared without checking the restored
            // values.
            HasErrors = false;

            CoreDataProperties.Values.ForEach(p =>
            {
                // Restores the last accepted value, or the model default if AcceptChanges was
                // never called. A value set through a DefaultValue dependency is written to Value
                // only, not to DataItem.DefaultValue, so it is reverted as well.
                p.Value = p.DataItem.DefaultValue;
                p.IsModified = false;
                p.Error = string.Empty;
            });
        }

        /// <summary>
        /// Interface function required by other DLL. Returns a new instance of the data model.
        /// </summary>
        /// <returns>ICoreParameterData</returns>
        public ICoreParameterData CreateInstance()
        {
            // Returns a fresh T built by its own parameterless constructor; it does not copy this
            // object's values.
            return new T();
        }

        /// <summary>
        /// Special function required to get the data item id and values.
        /// Function is additionally used to filter the data item ids based on the filter attributes.
        /// </summary>
        public ICoreParameterDataIdValue GetParameterDataIdAndValues(Filter filterType)
        {
            // Keys are the CLR property names used as CoreDataProperties keys, and values are the
            // string values. Only items with ProtocolInfo are included, except for
            // ParameterDataItems and ModifiedDataItems, which instead drop items whose data item
            // name starts with "special:". None and any unlisted filter give the same result.
            switch (filterType)
            {
                case Filter.None:
                    return new CoreParameterDataIdValue(CoreDataProperties.Where(p => p.Value.ProtocolInfo != null).ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.ConfigurationItems:
                    // Configuration items are those with a non-empty DeviceTypeCheckValue; an item
                    // that has protocol info but an empty check value is left out.
                    return new CoreParameterDataIdValue(CoreDataProperties.Where(p => p.Value.ProtocolInfo != null && !string.IsNullOrEmpty(p.Value.DataItem.DeviceTypeCheckValue)).ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.ProcessDataItems:
                    return new CoreParameterDataIdValue(CoreDataProperties.Where(p => p.Value.ProtocolInfo != null && p.Value.DataItem.ProcessValue).ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.ParameterDataItems:
                    return new CoreParameterDataIdValue(CoreDataProperties.Where(p => !p.Value.DataItem.Name.StartsWith("special:")).ToDictionary(p => p.Key, p => p.Value.Value));
                case Filter.ModifiedDataItems:
                    // Only entries flagged IsModified since the last AcceptChanges or
                    // CancelChanges are returned, because both of those calls clear the flag.
                    return new CoreParameterDataIdValue(CoreDataProperties.Where(p => !p.Value.DataItem.Name.StartsWith("special:") && p.Value.IsModified).ToDictionary(p => p.Key, p => p.Value.Value));
                default:
                    return new CoreParameterDataIdValue(CoreDataProperties.Where(p => p.Value.ProtocolInfo != null).ToDictionary(p => p.Key, p => p.Value.Value));
            }
        }

        /// <summary>
        /// Copies a changed CLR property back into its CoreDataProperty as a string formatted with
        /// the item's DisplayFormat, the opposite direction of OnValueChangedAction. Status
        /// properties raised by the base class are skipped, since they have no entry in
        /// CoreDataProperties.
        /// </summary>
        private void CoreData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(HasChanges):
                case nameof(HasErrors):
                case nameof(LastModifiedDateTime):
                case "HasUncertains":
                    break;
                default:
                    // Any other property name must be a key of CoreDataProperties, i.e. a property
                    // carrying DataItemAttribute; the indexer throws KeyNotFoundException
                    // otherwise.
                    var coreDataProperty = CoreDataProperties[e.PropertyName];
                    coreDataProperty.Value = coreDataProperty.Property.GetValue(sender).CultureFormat(coreDataProperty.DataItem.DisplayFormat);
                    break;
            }
        }

        /// <summary>
        /// Applies every dependency whose ChangeSource names the changed property. A dependency
        /// fires only when its ObserveValue condition holds, and then rewrites one attribute of its
        /// ChangeTarget item. This runs from OnValueChangedAction after the new value is stored and
        /// before Validate.
        /// </summary>
        private void SetDependencies(string propertyName)
        {
            var currProperty = CoreDataProperties[propertyName];
            if (currProperty.DataItemDependencies == null) return;

            Logger.Info($"BEGIN: SetDependencies - {propertyName}", nameof(SetDependencies));

            foreach (var dependency in currProperty.DataItemDependencies)
            {
                // ChangeSource and ObserveValue are '|'-separated lists paired by position. For
                // example, "A|B" with "1|2-5" requires A to equal "1" and B to lie between 2 and
                // 5.
                var changeSources = dependency.ChangeSource.Split('|');
                var observeValues = dependency.ObserveValue.Split('|');

                // With a single source, the condition is tested against the property that just
                // changed, whose name matched the source when the dependencies were gathered.
                if (changeSources.Length == 1)
                {
                    var value = observeValues[0];

                    // A value containing '-' is an inclusive integer range. With "3-7", min is 3
                    // and max is 7, so a current value of "5" passes and "8" skips the dependency.
                    // Any other value is compared as text, ignoring case.
                    if (value.Contains("-"))
                    {
                        var operands = value.Split('-');

                        var min = Convert.ToInt32(operands[0]);
                        var max = operands.Length > 1 ? Convert.ToInt32(operands[1]) : min;
                        var val = Convert.ToInt32(currProperty.Value);

                        if (val < min) continue;
                        if (val > max) continue;
                    }
                    else
                    {
                        if (!string.Equals(currProperty.Value, value, StringComparison.OrdinalIgnoreCase)) continue;
                    }
                }
                else
                {
                    // With several sources, every pair must be satisfied by some property whose
                    // data item name equals the source exactly. This comparison is case-sensitive,
                    // unlike the gathering step, and uses the same range-or-text test.
                    if (!Enumerable
                        .Range(0, changeSources.Length)
                        .Select(
                            i =>
                                new
                                {
                                    source = changeSources.Skip(i).FirstOrDefault(),
                                    value = observeValues.Skip(i).FirstOrDefault()
                                })
                        .All(
                            i =>
                                CoreDataProperties.Values.Any(
                                    p =>
                                    {
                                        if (p.DataItem.Name != i.source) return false;

                                        if (i.value.Contains("-"))
                                        {
                                            var operands = i.value.Split('-');

                                            var min = Convert.ToInt32(operands[0]);
                                            var max = operands.Length > 1 ? Convert.ToInt32(operands[1]) : min;
                                            var currVal = Convert.ToInt32(p.Value);

                                            if (currVal < min) return false;
                                            if (currVal > max) return false;
                                            return true;
                                        }
                                        return string.Equals(p.Value, i.value, StringComparison.OrdinalIgnoreCase);
                                    })))
                    {
                        continue;
                    }
                }

                try
                {
                    //Get the referenced item
                    var changeTargetProp = CoreDataProperties.Values.FirstOrDefault(v => v.DataItem.Name == dependency.ChangeTarget);
                    // A ChangeTarget that names no data item skips only this dependency.
                    if (changeTargetProp == null) continue;

                    // Attribute is the name of a CoreDataItem property, and NewAttributeValue is
                    // converted to that property's type; a conversion failure is logged and
                    // rethrown by the catch below.
                    var property = typeof(CoreDataItem).GetProperty(dependency.Attribute);
                    var newValue = Convert.ChangeType(dependency.NewAttributeValue, property.PropertyType);

                    //Set default value
                    if (dependency.Attribute == nameof(CoreDataItem.DefaultValue))
                    {
                        // A DefaultValue dependency changes the value only while the target has
                        // not been modified, so user edits are not overwritten.
                        if (!changeTargetProp.IsModified)
                            changeTargetProp.Value = dependency.NewAttributeValue;
                    }
                    else
                    {
                        Logger.Info($"Setting new value of DataItem = {dependency.ChangeTarget}:{dependency.Attribute} to '{dependency.NewAttributeValue}'", nameof(SetDependencies));
                        // All other attributes are written to the data item by reflection. For
                        // example, Attribute "Max" with "100" sets DataItem.Max to 100 converted
                        // to Max's type.
                        property.SetValue(changeTargetProp.DataItem, newValue);
                    }

                    if (dependency.Attribute == nameof(CoreDataItem.EnumInfo))
                    {
                        // Switching the enum name also swaps the EnumInfo object the property
                        // uses, looked up by name in the model; an unknown name leaves it null.
                        if (changeTargetProp.EnumInfo.Name != dependency.NewAttributeValue)
                            changeTargetProp.EnumInfo = DataModel.CoreEnumInfos.FirstOrDefault(i => i.Name == dependency.NewAttributeValue);
                    }

                    // For bitmap items, NewAttributeValue is used as a resource name whatever
                    // attribute was changed; a missing resource keeps the previous images.
                    if (changeTargetProp.DataItem.DatatypeInfo == DataTypeInfo.TerminalConnectionBitmap)
                    {
                        Bitmap image = DerivedTypeResourceManager?.GetObject(dependency.NewAttributeValue) as Bitmap;
                        if (image != null)
                        {
                            changeTargetProp.TerminalConnectionBitmap = image;
                            changeTargetProp.TerminalConnectionBitmapSource = image.ToTransparentBitmap().ToBitmapSource();
                        }
                    }

                    if (dependency.Attribute == nameof(CoreDataItem.Unit))
                    {
                        // After a Unit change, the current value is converted from the item's
                        // OldUnit to the new Unit and reformatted. For example, if UnitConversion
                        // turns 1500 mm into 1.5 m, the value becomes 1.5 in DisplayFormat.
                        // DefaultUnit is filled only when it is empty.
                        if (!string.IsNullOrEmpty(changeTargetProp.Value) && changeTargetProp.Value.ConvertTo(changeTargetProp.Property.PropertyType) != null)
                        {
                            changeTargetProp.Value = UnitConversion(Convert.ToDouble(changeTargetProp.Value.ConvertTo(changeTargetProp.Property.PropertyType)), changeTargetProp.DataItem.OldUnit, changeTargetProp.DataItem.Unit).CultureFormat(changeTargetProp.DataItem.DisplayFormat);
                            if (string.IsNullOrEmpty(changeTargetProp.DefaultUnit))
                                changeTargetProp.DefaultUnit = changeTargetProp.DataItem.Unit;
                        }
                    }

                    if (dependency.Attribute == nameof(CoreDataItem.DisplayFormat) || dependency.Attribute == nameof(CoreDataItem.Max) || dependency.Attribute == nameof(CoreDataItem.Min))
                    {
                        // Format, Max and Min changes alter how the stored value is presented or
                        // bounded, so the property's value is refreshed against the new item
                        // settings.
                        changeTargetProp.RefreshValue();
                    }
                }
                catch (Exception x)
                {
                    // Rethrowing stops the loop, so dependencies after the failing one are not
                    // applied.
                    Logger.Error($"Error setting dependency of {dependency.ChangeSource} for {dependency.ChangeTarget}", x, nameof(SetDependencies));
                    throw;
                }
            }
            Logger.Info($"END: SetDependencies - {propertyName}", nameof(SetDependencies));
        }

        /// <summary>
        /// Builds one CoreDataProperty per public property of T carrying DataItemAttribute, keyed
        /// by the CLR property name. The attribute's Parameter is the name used to find the data
        /// item, dependencies and protocol info in the model. Throws when no data item has that
        /// name.
        /// </summary>
        private IDictionary<String, CoreDataProperty> InitializeCoreDataProperties()
        {
            Logger.Info("BEGIN - InitializeCoreDataProperties", nameof(InitializeCoreDataProperties));

            var parameters = typeof(T).GetProperties().Where(p => p.IsDefined(typeof(DataItemAttribute)));
            var coreDataProperties = new Dictionary<string, CoreDataProperty>();

            try
            {
                foreach (var property in parameters)
                {
                    var parameterName = property.GetCustomAttribute<DataItemAttribute>().Parameter;

                    var cdp = new CoreDataProperty()
                    {
                        Property = property,
                        OnValueChangedAction = (parameter, value) =>
                        {
                            // The callback reads CoreDataProperties, which is assigned only after
                            // this method returns, so it must not run before the constructor has
                            // stored the dictionary.
                            var cdProperty = CoreDataProperties[parameter.Name];
                            // A property already flagged with an error is not written to the
                            // object; its error is only surfaced as the object's Error.
                            if (!cdProperty.HasError)
                            {
                                // Writes only when the value differs from what the property holds,
                                // but dependencies and validation still run on every call.
                                if (!Equals(parameter.GetValue(this), value))
                                {
                                    Logger.Info($"Setting value of object {parameter.DeclaringType?.Name}:{parameter.Name} to {value}", nameof(InitializeCoreDataProperties));
                                    parameter.SetValue(this, value);
                                }

                                SetDependencies(parameter.Name);

                                // Validate returns null or an empty string for no error; a message
                                // is stored both on the object and on the property.
                                string error = Validate(parameter.Name);
                                if (!string.IsNullOrEmpty(error))
                                {
                                    Error = error;
                                    cdProperty.Error = error;
                                    Logger.Info($"Validation error: '{Error}'", nameof(InitializeCoreDataProperties));
                                }
                            }
                            else
                            {
                                Error = cdProperty.Error;
                            }

                            // Both flags are recomputed over all properties but count only visible
                            // items, so changes or errors on hidden items never set them.
                            HasChanges = CoreDataProperties.Values.Any(v => v.IsModified && v.DataItem.Visible);
                            HasErrors = CoreDataProperties.Values.Any(v => v.HasError && v.DataItem.Visible);

                            // LastModifiedDateTime moves to the current local time on each change
                            // made while any visible item is modified.
                            if (HasChanges) LastModifiedDateTime = DateTime.Now;
                        },

                        DataItem = DataModel.CoreDataItems.FirstOrDefault(i => i.Name == parameterName),
                        DataItemDependencies = DataModel.CoreDataItemDependencies.Where(i => i.ChangeSource.Split('|').Any(s => string.Equals(s, parameterName, StringComparison.OrdinalIgnoreCase))),
                        ProtocolInfo = DataModel.CoreProtocolInfos.FirstOrDefault(i => i.MapsToParameter == parameterName),
                    };

                    if (cdp.DataItem == null) throw new ApplicationException($"Incorrect mapping or no data property was mapped to '{parameterName}'.");

                    // Enumerable items get their EnumInfo from the model by name. Bitmap items
                    // load their image from the derived resources, using DefaultValue as the
                    // resource name, and keep both the original image and a transparent
                    // BitmapSource.
                    switch (cdp.DataItem.DatatypeInfo)
                    {
                        case DataTypeInfo.Enumerable:
                            cdp.EnumInfo = DataModel.CoreEnumInfos.FirstOrDefault(i => i.Name == cdp.DataItem.EnumInfo);
                            break;
                        case DataTypeInfo.TerminalConnectionBitmap:
                            Bitmap image = DerivedTypeResourceManager?.GetObject(cdp.DataItem.DefaultValue) as Bitmap;
                            if (image != null)
                            {
                                cdp.TerminalConnectionBitmap = image;
                                cdp.TerminalConnectionBitmapSource = image.ToTransparentBitmap().ToBitmapSource();
                            }
                            break;
                    }

                    // The order counts fields across all panels in sequence, so it is a global
                    // position. For example, panels with 3 and 2 fields give the second field of
                    // the second panel order 4. If several fields map to the parameter, the last
                    // one wins; with none, Order and ParameterPanelName are not set.
                    var order = 0;
                    foreach (var coreParameterPanel in DataModel.CoreParameterPanels)
                    {
                        foreach (var field in coreParameterPanel.Fields)
                        {
                            if (field.MapsToParameter == parameterName)
                            {
                                cdp.Order = order;
                                cdp.ParameterPanelName = coreParameterPanel.Name;
                            }
                            order++;
                        }
                    }

                    coreDataProperties.Add(property.Name, cdp);
                }
            }
            catch (Exception x)
            {
                Logger.Error(x, nameof(InitializeCoreDataProperties));
                throw;
            }

            Logger.Info("END - InitializeCoreDataProperties", nameof(InitializeCoreDataProperties));
            return coreDataProperties;
        }

        /// <summary>
        /// Copies only non-empty DefaultValue and Unit entries, so items without them keep their
        /// initial value and unit. A failure is logged with its cause and rethrown as
        /// InvalidCastException naming the property and data item, without the original as inner
        /// exception.
        /// </summary>
        private void InitializeProperties()
        {
            Logger.Info("BEGIN - InitializeProperties", nameof(InitializeProperties));

            foreach (var keyValuePair in CoreDataProperties)
            {
                try
                {
                    //Set default value
                    if (!string.IsNullOrEmpty(keyValuePair.Value.DataItem.DefaultValue))
                    {
                        keyValuePair.Value.Value = keyValuePair.Value.DataItem.DefaultValue;
                    }

                    //Set unit value
                    if (!string.IsNullOrEmpty(keyValuePair.Value.DataItem.Unit))
                    {
                        keyValuePair.Value.DefaultUnit = keyValuePair.Value.DataItem.Unit;
                    }

                }
                catch (Exception x)
                {
                    Logger.Error($"Specifid default value for property '{keyValuePair.Key}' is invalid. Please change the DefaultValue attribute in the data model configuration for DataItem '{keyValuePair.Value.DataItem.Name}'", x, nameof(InitializeProperties));
                    throw new InvalidCastException($"Specifid default value for property '{keyValuePair.Key}' is invalid. Please change the DefaultValue attribute in the data model configuration for DataItem '{keyValuePair.Value.DataItem.Name}'");
                }
            }

            Logger.Info("END - InitializeProperties", nameof(InitializeProperties));
        }

        /// <summary>
        /// Takes the first type named "Resources" in T's assembly and creates a new ResourceManager
        /// for it on every access. It returns null when there is none; callers use ?. so images are
        /// simply skipped.
        /// </summary>
        private static ResourceManager DerivedTypeResourceManager
        {
            get
            {
                // This is necessary since in the derived type the ResourceManager which inside the DataModelMappings Resources 
                // file is the assemblies manager. In order to load resources from the DataModelMappings Resources file we need
                // to use the ResourceManager belonging to t.Resource.Designer.cs in the derived assembly
                var assembly = typeof(T).Assembly;
                var resourcesType = assembly.DefinedTypes
                    .FirstOrDefault(t => t.Name == "Resources");

                if (resourcesType == null)
                    return null;

                return new ResourceManager(resourcesType.FullName, assembly);
            }
        }

        /// <summary>
        /// Placeholder function to override model validations.
        /// </summary>
        protected virtual string Validate(string propertyName)
        {
            // Returning null means no error. Overrides return a message, which
            // OnValueChangedAction stores as both the property's and the object's Error.
            return null;
        }

        /// <summary>
        /// Placeholder function to override unit conversions.
        /// </summary>
        protected virtual double UnitConversion(double value, string fromUnit, string toUnit)
        {
            // Called by SetDependencies after a Unit dependency, with the item's OldUnit and new
            // Unit; overrides can replace the shared Utilities conversion.
            return Utilities.UnitConversion(value, fromUnit, toUnit);
        }
    }
}
