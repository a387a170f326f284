/*
 * Named enumeration with root EnumInfo; its entries are serialized inside an EnumEntries element,
 * one EnumEntry child each.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  /// <summary>
  /// The coreEnumInfo class
  /// </summary>
  [XmlRoot("EnumInfo")]
  [System.Serializable]
  public class CoreEnumInfo : CoreNotifyPropertyChanged
  {
    private string _name;
    private List<CoreEnumEntry> _coreEnumEntries;

    /// <summary>
    /// CoreEnumInfo constructor
    /// </summary>
    public CoreEnumInfo()
    {
      // Set through the property, so a new instance starts with an empty, non-null entry list that
      // callers may add to directly.
      CoreEnumEntries = new List<CoreEnumEntry>();
    }

    [XmlAttribute]
    public string Name
    {
      get { return _name; }
      set { OnPropertyChanged(ref _name, value); }
    }

    [XmlArray("EnumEntries")]
    [XmlArrayItem("EnumEntry")]
    public List<CoreEnumEntry> CoreEnumEntries
    {
      get { return _coreEnumEntries; }
      set { OnPropertyChanged(ref _coreEnumEntries, value); }
    }
  }
}
