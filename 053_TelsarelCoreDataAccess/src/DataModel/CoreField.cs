using System;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  [Serializable]
  [System.Xml.Serialization.XmlRoot("Field")]
  public class CoreField : CoreNotifyPropertyChanged
  {
    /// <summary>
    /// MapsToParameter is matched to a data item by name; the match is made outside this class.
    /// </summary>
    private string _mapsToParameter;
    private CoreDataItem _dataItem;
    private bool _availableInOfflineData;
    private bool _availableInOnlineData;

    /// <summary>
    /// The name of the data item of <see cref="DataItemAttribute.Parameter"/> which has to be mapped to a database field.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string MapsToParameter
    {
      get { return _mapsToParameter; }
      set { base.OnPropertyChanged(ref _mapsToParameter, value, "MapsToParameter"); }
    }

    /// <summary>
    /// Falg if the data item valueis available in offline data or not.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool AvailableInOfflineData
    {
      get { return _availableInOfflineData; }
      set { base.OnPropertyChanged(ref _availableInOfflineData, value, "AvailableInOfflineData"); }
    }

    /// <summary>
    /// Falg if the data item valueis available in online data or not.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public bool AvailableInOnlineData
    {
      get { return _availableInOnlineData; }
      set { base.OnPropertyChanged(ref _availableInOnlineData, value, "AvailableInOnlineData"); }
    }

    /// <summary>
    /// A helper property not written to XML files which is filled after reading to have the related <see cref="DataModel.CoreDataItem"/> ready for use at runtime.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public CoreDataItem DataItem
    {
      // DataItem is not written to XML; it stays null until code outside this class resolves
      // MapsToParameter after reading.
      get { return _dataItem; }
      set { base.OnPropertyChanged(ref _dataItem, value, "DataItem"); }
    }
  }
}
