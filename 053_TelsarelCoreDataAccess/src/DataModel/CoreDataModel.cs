using System;
using System.Collections.Generic;

using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// Only the enum, protocol, parameter panel and data item lists are created here; the diagnosis
  /// panels, dependencies and function items stay null unless the XML holds them.
  /// </summary>
  [Serializable]
  [System.Xml.Serialization.XmlRoot("DataModel")]
  public class CoreDataModel : CoreNotifyPropertyChanged
  {
    private string _deviceIcon = null;
    private string _deviceName = null;
    private string _deviceDescription = null;
    /// <summary>
    /// A reconnect delay of 1000 milliseconds is used when the XML leaves it out.
    /// </summary>
    private uint _reconnectDelay = 1000;
    /// <summary>
    /// An observe delay of 1000 milliseconds is used when the XML leaves it out.
    /// </summary>
    private uint _observeDelay = 1000;
    private string _companyLogo = null;
    /// <summary>
    /// This URL is used when the XML gives no CompanyUrl.
    /// </summary>
    private string _companyUrl = "http://www.telsarel.com";
    private List<CoreEnumInfo> _coreEnumInfos;
    private List<CoreProtocolInfo> _coreProtocolInfos;
    private List<CoreParameterPanel> _coreParameterPanels;
    private List<CoreParameterPanel> _coreDiagnosisParameterPanels;
    private List<CoreDataItem> _coreDataItems;
    private List<CoreDataItemDependency> _coreDataItemDependencies;
    private CoreDtmConfigurationInfo _coreDtmConfigurationInfo;
    private List<CoreFunctionItem> _coreFunctionItems;

    /// <summary>
    /// Creating these lists up front lets callers add items without null checks; the serializer may
    /// replace them on reading.
    /// </summary>
    public CoreDataModel()
    {
      CoreEnumInfos = new List<CoreEnumInfo>();
      CoreProtocolInfos = new List<CoreProtocolInfo>();
      CoreParameterPanels = new List<CoreParameterPanel>();
      CoreDataItems = new List<CoreDataItem>();
    }

    #region public properties
    /// <summary>
    /// Name of the icon which has to be displayed in the UI as DTM icon. The icon has to be placed in the "Assets" project folder.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("DeviceIcon")]
    public string DeviceIcon
    {
      get { return _deviceIcon; }
      set { base.OnPropertyChanged(ref _deviceIcon, value, "DeviceIcon"); }
    }

    /// <summary>
    /// Name of the device to be displayed in the DTM hierarchy as DTM short tag.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("DeviceName")]
    public string DeviceName
    {
      get { return _deviceName; }
      set { base.OnPropertyChanged(ref _deviceName, value, "DeviceName"); }
    }

    /// <summary>
    /// Description of the device to be displayed in the DTM hierarchy as DTM long tag.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("DeviceDescription")]
    public string DeviceDescription
    {
      get { return _deviceDescription; }
      set { base.OnPropertyChanged(ref _deviceDescription, value, "DeviceDescription"); }
    }

    /// <summary>
    /// Determines the time in milliseconds between two reconnect operations while having a UDC or USB connection to the device.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("ReconnectDelay")]
    public uint ReconnectDelay
    {
      get { return _reconnectDelay; }
      set { base.OnPropertyChanged(ref _reconnectDelay, value, "ReconnectDelay"); }
    }

    /// <summary>
    /// Determins the time in milliseconds between two observe calls while having a UDC or USB connection to the device.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("ObserveDelay")]
    public uint ObserveDelay
    {
      get { return _observeDelay; }
      set { base.OnPropertyChanged(ref _observeDelay, value, "ObserveDelay"); }
    }

    /// <summary>
    /// Name of the company logo which has to be placed in the "Assets" project folder which will be used within some windows of the UI.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("CompanyLogo")]
    public string CompanyLogo
    {
      get { return _companyLogo; }
      set { base.OnPropertyChanged(ref _companyLogo, value, "CompanyLogo"); }
    }

    /// <summary>
    /// URL which can be connected to the CompanyLogo
    /// </summary>
    [System.Xml.Serialization.XmlAttribute("CompanyUrl")]
    public string CompanyUrl
    {
      get { return _companyUrl; }
      set { base.OnPropertyChanged(ref _companyUrl, value, "CompanyUrl"); }
    }

    /// <summary>
    /// Enumeration definitions referenced using <see cref="CoreDataItem"/>.<see cref="CoreDataItem.EnumInfo"/>
    /// </summary>
    [System.Xml.Serialization.XmlArray("EnumInfos")]
    [System.Xml.Serialization.XmlArrayItem("EnumInfo")]
    public List<CoreEnumInfo> CoreEnumInfos
    {
      get { return _coreEnumInfos; }
      set { base.OnPropertyChanged(ref _coreEnumInfos, value, "CoreEnumInfos"); }
    }

    /// <summary>
    /// More information about protocol based data items referenced using <see cref="CoreDataItem"/>.<see cref="DataItemAttribute.Parameter"/>.
    /// </summary>
    [System.Xml.Serialization.XmlArray("ProtocolInfos")]
    [System.Xml.Serialization.XmlArrayItem("ProtocolInfo")]
    public List<CoreProtocolInfo> CoreProtocolInfos
    {
      get { return _coreProtocolInfos; }
      set { base.OnPropertyChanged(ref _coreProtocolInfos, value, "CoreProtocolInfos"); }
    }

    /// <summary>
    /// The parameter panel definition for online parameters (and the used data items in them) to be displayed in the UI.
    /// </summary>
    [System.Xml.Serialization.XmlArray("ParameterPanels")]
    [System.Xml.Serialization.XmlArrayItem("ParameterPanel")]
    public List<CoreParameterPanel> CoreParameterPanels
    {
      get { return _coreParameterPanels; }
      set { base.OnPropertyChanged(ref _coreParameterPanels, value, "CoreParameterPanels"); }
    }

    /// <summary>
    /// The parameter panel definition for online diagnosis (and the used data items in them) to be displayed in the UI.
    /// </summary>
    [System.Xml.Serialization.XmlArray("DiagnosisParameterPanels")]
    [System.Xml.Serialization.XmlArrayItem("DiagnosisParameterPanel")]
    public List<CoreParameterPanel> CoreDiagnosisParameterPanels
    {
      // This list can be null after reading XML that has no DiagnosisParameterPanels element.
      get { return _coreDiagnosisParameterPanels; }
      set { base.OnPropertyChanged(ref _coreDiagnosisParameterPanels, value, "CoreDiagnosisParameterPanels"); }
    }

    /// <summary>
    /// The data item definitions to be used in the UI and in the Database as Fields.
    /// </summary>
    [System.Xml.Serialization.XmlArray("DataItems")]
    [System.Xml.Serialization.XmlArrayItem("DataItem")]
    public List<CoreDataItem> CoreDataItems
    {
      get { return _coreDataItems; }
      set { base.OnPropertyChanged(ref _coreDataItems, value, "CoreDataItems"); }
    }

    /// <summary>
    /// The data item dependencies which have to be monitored and have an impact on specific data items.
    /// </summary>
    [System.Xml.Serialization.XmlArray("DataItemDependencies")]
    [System.Xml.Serialization.XmlArrayItem("DataItemDependency")]
    public List<CoreDataItemDependency> CoreDataItemDependencies
    {
      // This list can be null after reading XML that has no DataItemDependencies element.
      get { return _coreDataItemDependencies; }
      set { base.OnPropertyChanged(ref _coreDataItemDependencies, value, "CoreDataItemDependencies"); }
    }

    /// <summary>
    /// Additianol information about projects which are derived from the base project 
    /// (i.e. using NuGet packages and only define additional database fields and diagnosis data items.
    /// </summary>
    [System.Xml.Serialization.XmlElement("DtmConfigurationInfo")]
    public CoreDtmConfigurationInfo CoreDtmConfigurationInfo
    {
      // This value is null when the XML has no DtmConfigurationInfo element.
      get { return _coreDtmConfigurationInfo; }
      set { base.OnPropertyChanged(ref _coreDtmConfigurationInfo, value, "CoreDtmConfigurationInfo"); }
    }

    /// <summary>
    /// The windows to be displayed in the UI as function and wizards.
    /// </summary>
    [System.Xml.Serialization.XmlArray("FunctionItems")]
    [System.Xml.Serialization.XmlArrayItem("FunctionItem")]
    public List<CoreFunctionItem> CoreFunctionItems
    {
      // This list can be null after reading XML that has no FunctionItems element.
      get { return _coreFunctionItems; }
      set { base.OnPropertyChanged(ref _coreFunctionItems, value, "CoreFunctionItems"); }
    }
    #endregion
  }
}
