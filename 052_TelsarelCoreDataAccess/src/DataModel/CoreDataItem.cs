/*
 * Describes one device parameter for XML loading and saving, with name, label, limits, scale, enum
 * and unit text, default value, visibility and access flags all stored as XML attributes. Every
 * setter hands its backing field by reference to the base class's OnPropertyChanged. The instance
 * listens to its own PropertyChanged so that a DisplayFormat lacking a leading brace is rewritten
 * into a composite format string. The Unit setter records the previous unit in OldUnit.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
  using System.ComponentModel;
  using System.Xml.Serialization;
  using Shared;

  /// <summary>
  /// DataItem class
  /// </summary>
  [System.Serializable]
  public class CoreDataItem : CoreNotifyPropertyChanged
  {
    /// <summary>
    /// Most string fields start as empty strings rather than null; _oldUnit and
    /// _deviceTypeCheckValue are the exceptions and start null.
    /// </summary>
    private string _name = string.Empty;
    private string _label = string.Empty;
    /// <summary>
    /// Already a composite format for argument 0, so the DisplayFormat rewrite would leave this
    /// default as it is.
    /// </summary>
    private string _displayFormat = "{0}";
    private string _min = string.Empty;
    private string _max = string.Empty;
    private string _enumInfo = string.Empty;
    private string _descriptor = string.Empty;
    private string _unit = string.Empty;
    private string _defaultValue = string.Empty;
    private bool _isWritable;
    private bool _isReadable;
    /// <summary>
    /// Scale starts at 0, and every boolean flag, Visible and IsReadable included, starts false.
    /// </summary>
    private float _scale;
    private DataTypeInfo _dataTypeInfo;
    private string _oldUnit;
    private bool _visible;
    private string _width = string.Empty;
    private bool _displayAsReadOnly;
    private bool _processValue;
    private string _deviceTypeCheckValue;
    private bool _deviceOnlyParameter;

    /// <summary>
    /// CoreDataItem constructor
    /// </summary>
    public CoreDataItem()
    {
      // Attached in the constructor, before any setter can run, so whenever the base class raises
      // PropertyChanged for DisplayFormat, including during XML loading, the handler sees it.
      PropertyChanged += CoreDataItem_PropertyChanged;
    }

    private void CoreDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        // Turns a bare format specifier into a composite format: "F2" becomes "{0:F2}", while
        // "{0:N1}" starts with a brace and is kept. A null value becomes "{0:}", because
        // string.Format renders a null argument as empty text.
        case "DisplayFormat":
          if (_displayFormat == null || !_displayFormat.StartsWith("{"))
            _displayFormat = string.Format("{{0:{0}}}", _displayFormat);
          break;
      }
    }

    [XmlAttribute]
    public string Name
    {
      get { return _name; }
      set { OnPropertyChanged(ref _name, value); }
    }

    [XmlAttribute]
    public string Label
    {
      get { return _label; }
      set { OnPropertyChanged(ref _label, value); }
    }

    [XmlAttribute]
    public bool IsWritable
    {
      get { return _isWritable; }
      set { OnPropertyChanged(ref _isWritable, value); }
    }

    [XmlAttribute]
    public bool IsReadable
    {
      get { return _isReadable; }
      set { OnPropertyChanged(ref _isReadable, value); }
    }

    [XmlAttribute]
    public string DisplayFormat
    {
      get { return _displayFormat; }
      set { OnPropertyChanged(ref _displayFormat, value); }
    }

    [XmlAttribute]
    public string Min
    {
      get { return _min; }
      set { OnPropertyChanged(ref _min, value); }
    }

    [XmlAttribute]
    public string Max
    {
      get { return _max; }
      set { OnPropertyChanged(ref _max, value); }
    }

    [XmlAttribute]
    public float Scale
    {
      get { return _scale; }
      set { OnPropertyChanged(ref _scale, value); }
    }

    [XmlAttribute]
    public DataTypeInfo DatatypeInfo
    {
      get { return _dataTypeInfo; }
      set { OnPropertyChanged(ref _dataTypeInfo, value); }
    }

    [XmlAttribute]
    public string EnumInfo
    {
      get { return _enumInfo; }
      set { OnPropertyChanged(ref _enumInfo, value); }
    }

    [XmlAttribute]
    public string Descriptor
    {
      get { return _descriptor; }
      set { OnPropertyChanged(ref _descriptor, value); }
    }

    [XmlAttribute]
    public string Unit
    {
      get { return _unit; }
      set
      {
        // Runs before _unit changes, so OldUnit keeps the previous unit, or the new one if there
        // was none. Example: setting "mm" on a new item gives OldUnit "mm"; then setting "cm"
        // gives Unit "cm" and OldUnit "mm".
        OldUnit = string.IsNullOrEmpty(_unit) ? value : _unit;
        OnPropertyChanged(ref _unit, value);
      }
    }

    /// <summary>
    /// Not serialized; after loading, it holds what the Unit setter produced, which is the loaded
    /// unit because _unit starts empty.
    /// </summary>
    [XmlIgnore]
    public string OldUnit
    {
      get { return _oldUnit; }
      set { OnPropertyChanged(ref _oldUnit, value); }
    }

    [XmlAttribute]
    public string DefaultValue
    {
      get { return _defaultValue; }
      set { OnPropertyChanged(ref _defaultValue, value); }
    }

    [XmlAttribute]
    public bool Visible
    {
      get { return _visible; }
      set { OnPropertyChanged(ref _visible, value); }
    }

    [XmlAttribute]
    public string Width
    {
      get { return _width; }
      set { OnPropertyChanged(ref _width, value); }
    }

    [XmlAttribute]
    public bool DisplayAsReadOnly
    {
      get { return _displayAsReadOnly; }
      set { OnPropertyChanged(ref _displayAsReadOnly, value); }
    }

    [XmlAttribute]
    public bool ProcessValue
    {
      get { return _processValue; }
      set { OnPropertyChanged(ref _processValue, value); }
    }

    [XmlAttribute]
    public string DeviceTypeCheckValue
    {
      get { return _deviceTypeCheckValue; }
      set { OnPropertyChanged(ref _deviceTypeCheckValue, value); }
    }

    [XmlAttribute]
    public bool DeviceOnlyParameter
    {
      get { return _deviceOnlyParameter; }
      set { OnPropertyChanged(ref _deviceOnlyParameter, value); }
    }
  }
}
