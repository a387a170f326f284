/*
 * Root of the device description read from XML: device and vendor display texts, two delay
 * settings, one DTM configuration element, and lists of enum infos, protocol infos, parameter
 * panels, data items, item dependencies and function items. Each list maps to a wrapper element
 * with one child per item, for example DataItems holding DataItem elements. Every setter goes
 * through the base OnPropertyChanged, so replacing a whole list notifies listeners, while adding
 * to or removing from a list does not.
 */
namespace Telsarel.Core.DataAccess.DataModel
{
  using System.Collections.Generic;
  using System.Xml.Serialization;
  using Shared;

  /// <summary>
  /// DataModel class
  /// </summary>
  [XmlRoot("DataModel")]
  [System.Serializable]
  public class CoreDataModel : CoreNotifyPropertyChanged
  {
    private string _deviceIcon;
    private string _deviceName;
    private string _deviceDescription;
    /// <summary>
    /// Both delays default to 1000 when the XML has no such attribute; being uint, they cannot be
    /// negative.
    /// </summary>
    private uint _reconnectDelay = 1000;
    private uint _observeDelay = 1000;
    private string _companyLogo;
    /// <summary>
    /// Non-null default that remains unless a CompanyUrl attribute overrides it.
    /// </summary>
    private string _companyUrl = "http://www.device-vendor.example";
    private List<CoreEnumInfo> _coreEnumInfos;
    private List<CoreProtocolInfo> _coreProtocolInfos;
    private List<CoreParameterPanel> _coreParameterPanels;
    private List<CoreDataItem> _coreDataItems;
    private List<CoreDataItemDependency> _coreDataItemDependencies;
    private CoreDtmConfigurationInfo _coreDtmConfigurationInfo;
    private List<CoreFunctionItem> _coreFunctionItems;

    /// <summary>
    /// CoreDataModel constructor.
    /// </summary>
    public CoreDataModel()
    {
      // Only these four lists are created here, so code may add to them on a new model;
      // CoreDataItemDependencies, CoreFunctionItems and CoreDtmConfigurationInfo start null and
      // need a null check or an assignment first.
      CoreEnumInfos = new List<CoreEnumInfo>();
      CoreProtocolInfos = new List<CoreProtocolInfo>();
      CoreParameterPanels = new List<CoreParameterPanel>();
      CoreDataItems = new List<CoreDataItem>();
    }

    /// <summary>
    /// Icon and logo are stored as plain strings; this class neither loads nor checks what they
    /// refer to.
    /// </summary>
    [XmlAttribute("DeviceIcon")]
    public string DeviceIcon
    {
      get { return _deviceIcon; }
      set { OnPropertyChanged(ref _deviceIcon, value); }
    }

    [XmlAttribute("DeviceName")]
    public string DeviceName
    {
      get { return _deviceName; }
      set { OnPropertyChanged(ref _deviceName, value); }
    }

    [XmlAttribute("DeviceDescription")]
    public string DeviceDescription
    {
      get { return _deviceDescription; }
      set { OnPropertyChanged(ref _deviceDescription, value); }
    }

    [XmlAttribute("ReconnectDelay")]
    public uint ReconnectDelay
    {
      get { return _reconnectDelay; }
      set { OnPropertyChanged(ref _reconnectDelay, value); }
    }

    [XmlAttribute("ObserveDelay")]
    public uint ObserveDelay
    {
      get { return _observeDelay; }
      set { OnPropertyChanged(ref _observeDelay, value); }
    }

    [XmlAttribute("CompanyLogo")]
    public string CompanyLogo
    {
      get { return _companyLogo; }
      set { OnPropertyChanged(ref _companyLogo, value); }
    }

    [XmlAttribute("CompanyUrl")]
    public string CompanyUrl
    {
      get { return _companyUrl; }
      set { OnPropertyChanged(ref _companyUrl, value); }
    }

    /// <summary>
    /// Serialized as an EnumInfos element holding EnumInfo children; the other lists below follow
    /// the same wrapper-and-item naming.
    /// </summary>
    [XmlArray("EnumInfos")]
    [XmlArrayItem("EnumInfo")]
    public List<CoreEnumInfo> CoreEnumInfos
    {
      get { return _coreEnumInfos; }
      set { OnPropertyChanged(ref _coreEnumInfos, value); }
    }

    [XmlArray("ProtocolInfos")]
    [XmlArrayItem("ProtocolInfo")]
    public List<CoreProtocolInfo> CoreProtocolInfos
    {
      get { return _coreProtocolInfos; }
      set { OnPropertyChanged(ref _coreProtocolInfos, value); }
    }

    [XmlArray("ParameterPanels")]
    [XmlArrayItem("ParameterPanel")]
    public List<CoreParameterPanel> CoreParameterPanels
    {
      get { return _coreParameterPanels; }
      set { OnPropertyChanged(ref _coreParameterPanels, value); }
    }

    [XmlArray("DataItems")]
    [XmlArrayItem("DataItem")]
    public List<CoreDataItem> CoreDataItems
    {
      get { return _coreDataItems; }
      set { OnPropertyChanged(ref _coreDataItems, value); }
    }

    [XmlArray("DataItemDependencies")]
    [XmlArrayItem("DataItemDependency")]
    public List<CoreDataItemDependency> CoreDataItemDependencies
    {
      get { return _coreDataItemDependencies; }
      set { OnPropertyChanged(ref _coreDataItemDependencies, value); }
    }

    /// <summary>
    /// Gets or sets the core dtm configuration info.
    /// </summary>
    /// <value>The core dtm configuration info.</value>
    [XmlElement("DtmConfigurationInfo")]
    public CoreDtmConfigurationInfo CoreDtmConfigurationInfo
    {
      get { return _coreDtmConfigurationInfo; }
      set { OnPropertyChanged(ref _coreDtmConfigurationInfo, value); }
    }

    /// <summary>
    /// Gets or sets the core function items.
    /// </summary>
    /// <value>The core function items.</value>
    [XmlArray("FunctionItems")]
    [XmlArrayItem("FunctionItem")]
    public List<CoreFunctionItem> CoreFunctionItems
    {
      get { return _coreFunctionItems; }
      set { OnPropertyChanged(ref _coreFunctionItems, value); }
    }
  }
}
