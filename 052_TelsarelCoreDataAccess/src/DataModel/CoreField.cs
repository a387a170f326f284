using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// The core field class.
  /// </summary>
  [XmlRoot("Field")]
  [System.Serializable]
  public class CoreField : CoreNotifyPropertyChanged
  {
    /// <summary>
    /// This name is the only link to a data item that survives the XML round-trip.
    /// </summary>
    private string _mapsToParameter;
    private CoreDataItem _dataItem;

    /// <summary>
    /// Gets or sets the maps to parameter.
    /// </summary>
    /// <value>The maps to parameter.</value>
    [XmlAttribute]
    public string MapsToParameter
    {
      get { return _mapsToParameter; }
      set { OnPropertyChanged(ref _mapsToParameter, value); }
    }

    /// <summary>
    /// Associated data item.
    /// </summary>
    /// <value>The data item.</value>
    [XmlIgnore]
    public CoreDataItem DataItem
    {
      get { return _dataItem; }
      set { OnPropertyChanged(ref _dataItem, value); }
    }
  }
}
