using System;
using System.Collections.Generic;
using Telsarel.Core.Shared;

namespace Telsarel.Core.DataAccess.DataModel
{
  [Serializable]
  [System.Xml.Serialization.XmlRoot("EnumInfo")]
  public class CoreEnumInfo : CoreNotifyPropertyChanged
  {
    private string _name;
    private List<CoreEnumEntry> _coreEnumEntries;

    /// <summary>
    /// The entry list always exists after construction, so an enum with no entries in the XML
    /// yields an empty list rather than null.
    /// </summary>
    public CoreEnumInfo()
    {
      CoreEnumEntries = new List<CoreEnumEntry>();
    }

    /// <summary>
    /// The name of the enum which is referenced in <see cref="CoreDataItem.EnumInfo"/> used for <see cref="CoreDataItem"/> of enumeration data type.
    /// </summary>
    [System.Xml.Serialization.XmlAttribute]
    public string Name
    {
      // Data items refer to this name through EnumInfo, so renaming an enum requires updating
      // every reference.
      get { return _name; }
      set { base.OnPropertyChanged(ref _name, value, "Name"); }
    }

    /// <summary>
    /// The list of enum fields including their value, label and optional descriptor for the enum.
    /// </summary>
    [System.Xml.Serialization.XmlArray("EnumEntries")]
    [System.Xml.Serialization.XmlArrayItem("EnumEntry")]
    public List<CoreEnumEntry> CoreEnumEntries
    {
      get { return _coreEnumEntries; }
      set { base.OnPropertyChanged(ref _coreEnumEntries, value, "CoreEnumEntries"); }
    }

  }
}
