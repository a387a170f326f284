using System;
using System.ComponentModel;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// Field defaults apply to items read from XML when an attribute is absent, because the
  /// serializer only sets present attributes.
  /// </summary>
  [Serializable]
  public class CoreDataItem : CoreNotifyPropertyChanged
  {
    #region data fields 
    private string _name = string.Empty;
    private string _label = string.Empty;
    private bool _isWritable;
    private bool _isReadable;
    /// <summary>
    /// The default format "{0}" is kept as is only until DisplayFormat is assigned.
    /// </summary>
    private string _displayFormat = "{0}";
    private string _min = string.Empty;
    private string _max = string.Empty;
    private float _scale;
    private DataTypeInfo _dataTypeInfo;
    private string _enumInfo = string.Empty;
    private string _descriptor = string.Empty;
    private string _unit = string.Empty;
    private string _oldUnit = null;
    private string _defaultValue = string.Empty;
    private bool _visible;
    private string _width = string.Empty;
    private bool _displayAsReadOnly;
    private bool _processValue;
    private bool _diagnosisValue;
    private string _deviceTypeCheckValue;
    private bool _deviceOnlyParameter;
    private DiagnosisTypeInfo _diagnosisTypeInfo;
    private bool _simulationValue;
    #endregion

    public CoreDataItem()
    {
      // The class subscribes to its own change event so that assigning DisplayFormat rewrites the
      // stored format.
      PropertyChanged += CoreDataItem_PropertyChanged;
    }

    private void CoreDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "DisplayFormat":
          // The assigned value is wrapped into a composite format; for example "F2" is stored as
          // "{0:F2}". A value that is already a composite format is kept as is.
          if (_displayFormat == null || !_displayFormat.StartsWith("{0", StringComparison.Ordinal))
            _displayFormat = "{0:" + _displayFormat + "}";
          break;
      }
    }

    #region public properties
    /// <summary>
    /// Name (and alias) of a data item.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Name
    {
      get { return _name; }
      set { base.OnPropertyChanged(ref _name, value, "Name"); }
    }

    /// <summary>
    /// Label to be displayed instead of <see cref="Name"/> in the UI.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Label
    {
      get { return _label; }
      set { base.OnPropertyChanged(ref _label, value, "Label"); }
    }

    /// <summary>
    /// Falg if the data item is writable (online) for parameters and can have an impact on process or diagnosis values.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool IsWritable
    {
      get { return _isWritable; }
      set { base.OnPropertyChanged(ref _isWritable, value, "IsWritable"); }
    }

    /// <summary>
    /// Falg if the data item is readable (online) for parameters and can have an impact on process or diagnosis values.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool IsReadable
    {
      get { return _isReadable; }
      set { base.OnPropertyChanged(ref _isReadable, value, "IsReadable"); }
    }

    /// <summary>
    /// Holds the display format .NET format string which will be used by WPF since WPF does not behave like ASP .NET in this case.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string DisplayFormat
    {
      get { return _displayFormat; }
      set { base.OnPropertyChanged(ref _displayFormat, value, "DisplayFormat"); }
    }

    /// <summary>
    /// Minimum value to check
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Min
    {
      get { return _min; }
      set { base.OnPropertyChanged(ref _min, value, "Min"); }
    }

    /// <summary>
    /// Maximum value to check
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Max
    {
      get { return _max; }
      set { base.OnPropertyChanged(ref _max, value, "Max"); }
    }

    /// <summary>
    /// Scale to be applied internally after reading a data item or before writing a data item.
    /// </summary>
    /// <remarks>
    /// User edited values have to be transformed to internal values by applying scale.
    /// Values read from the device have to be transformed to user view values by applying the inverse of the scale.
    /// </remarks>
    [System.Xml.Serialization.XmlAttribute]
    public float Scale
    {
      // The scale defaults to 0 when it is absent from the XML.
      get { return _scale; }
      set { base.OnPropertyChanged(ref _scale, value, "Scale"); }
    }

    /// <summary>
    /// Type of data referring to the <see cref="DataTypeInfo"/> enum.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public DataTypeInfo DatatypeInfo
    {
      get { return _dataTypeInfo; }
      set { base.OnPropertyChanged(ref _dataTypeInfo, value, "DatatypeInfo"); }
    }

    /// <summary>
    /// Information about the enum referenced by (the enumeration name of)  <see cref="CoreEnumInfo"/>.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string EnumInfo
    {
      get { return _enumInfo; }
      set { base.OnPropertyChanged(ref _enumInfo, value, "EnumInfo"); }
    }

    /// <summary>
    /// Additional information to be displayed as information in the UI.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Descriptor
    {
      get { return _descriptor; }
      set { base.OnPropertyChanged(ref _descriptor, value, "Descriptor"); }
    }

    /// <summary>
    /// Physical unit of the value in case of numeric data items which has to be displayed as c/o in the UI
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Unit
    {
      get { return _unit; }
      set
      {
        // The first assignment, while the unit is still empty, sets OldUnit to the new value;
        // later assignments set it to the previous unit. For example, "mm" then "m" leaves OldUnit
        // at "mm".
        OldUnit = string.IsNullOrEmpty(_unit) ? value : _unit;
        // OldUnit is set first, so listeners of the Unit change already see the previous unit.
        base.OnPropertyChanged(ref _unit, value, "Unit");
      }
    }

    /// <summary>
    /// In case of physical unit of the value changes, this property can serve as base to do some calucations within the UI.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public string OldUnit
    {
      get { return _oldUnit; }
      set
      {
        base.OnPropertyChanged(ref _oldUnit, value, "OldUnit");
      }
    }

    /// <summary>
    /// Information about a default value to be used in the UI in case of resetting the DTM.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string DefaultValue
    {
      get { return _defaultValue; }
      set { base.OnPropertyChanged(ref _defaultValue, value, "DefaultValue"); }
    }

    /// <summary>
    /// Falg if it is necessary to display the data item in the UI or not.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool Visible
    {
      get { return _visible; }
      set { base.OnPropertyChanged(ref _visible, value, "Visible"); }
    }

    /// <summary>
    /// Information about the width of the UI data items. If not set a default width identified by the UI has to be set.
    /// <remarks>
    /// Can contain a value as well as a percentage value. A percentage based width is always based on the whole window width.
    /// </remarks>
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Width
    {
      get { return _width; }
      set { base.OnPropertyChanged(ref _width, value, "Width"); }
    }

    /// <summary>
    /// Falg if it is necessary to display the writable data item in the UI as readonly (i.e. disabled) or not.
    /// <remarks>
    /// This is necessary for data items which are not displayed in XML but written dependign on other data items.
    /// </remarks>
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool DisplayAsReadOnly
    {
      get { return _displayAsReadOnly; }
      set { base.OnPropertyChanged(ref _displayAsReadOnly, value, "DisplayAsReadOnly"); }
    }

    /// <summary>
    /// Falg if the data read is from the databse a process value or not.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool ProcessValue
    {
      get { return _processValue; }
      set { base.OnPropertyChanged(ref _processValue, value, "ProcessValue"); }
    }

    /// <summary>
    /// Falg if the data read is from the databse a diagnosis value or not.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool DiagnosisValue
    {
      get { return _diagnosisValue; }
      set { base.OnPropertyChanged(ref _diagnosisValue, value, "DiagnosisValue"); }
    }

    /// <summary>
    /// Information about the device type used in case of devices which can provide more than one type (such as Ethernet/IP).
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string DeviceTypeCheckValue
    {
      get { return _deviceTypeCheckValue; }
      set { base.OnPropertyChanged(ref _deviceTypeCheckValue, value, "DeviceTypeCheckValue"); }
    }

    /// <summary>
    /// Falg if the data item only has a device or also a DTM question
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool DeviceOnlyParameter
    {
      get { return _deviceOnlyParameter; }
      set { base.OnPropertyChanged(ref _deviceOnlyParameter, value, "DeviceOnlyParameter"); }
    }

    /// <summary>
    /// Additional information about diagnosis data items, referring to the enum <see cref="DiagnosisTypeInfo"/>.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public DiagnosisTypeInfo DiagnosisTypeInfo
    {
      get { return _diagnosisTypeInfo; }
      set { base.OnPropertyChanged(ref _diagnosisTypeInfo, value, "DiagnosisTypeInfo"); }
    }

    /// <summary>
    /// Falg if the data item is displayed with a static value in the UI in online mode or not.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool SimulationValue
    {
      get { return _simulationValue; }
      set { base.OnPropertyChanged(ref _simulationValue, value, "SimulationValue"); }
    }
    #endregion
  }
}
